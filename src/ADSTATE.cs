/// <summary>
/// The state of an ad that its listeners hear.
/// </summary>
public enum ADSTATE
{
    LOADING,
    SHOW,
    CLOSE,
    FAILED,
    /// <summary>
    /// The listener is given up: another took its place, or the Android side draws the ad itself.
    /// </summary>
    ABANDON
}
