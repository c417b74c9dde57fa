/// <summary>
/// Where the banner stands on the screen.
/// </summary>
public enum ADALIGN
{
    TOP,
    BOTTOM
}
