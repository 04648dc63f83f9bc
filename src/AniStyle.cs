/// <summary>
/// How an avatar animation plays: once, or repeated.
/// </summary>
public enum AniStyle
{
    Once,
    Repeat,
}
