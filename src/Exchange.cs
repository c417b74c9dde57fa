/// <summary>
/// Keys shared by the project.
/// </summary>
public static class Exchange
{
    /// <summary>
    /// PlayerPrefs key of the anti-addiction rest time, in seconds.
    /// </summary>
    public const string PlayerPrefs_restTime = "restTime";

    /// <summary>
    /// The default key of ADControl.role2k. A placeholder of eight characters: the real key is not
    /// in these sources.
    /// </summary>
    public const string roleNum = "00000000";
}
