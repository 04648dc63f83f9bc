/// <summary>
/// Marks around a text shown in place of a number (e.g. "not ranked"): NGUI colour markup.
/// </summary>
public static class ZhcnFlag
{
    public const string SpecialMarkBegin = "[ffd700]";
    public const string SpecialMarkEnd = "[-]";
}
