/// <summary>
/// Fighting attributes (ConfigManager.Factor weights them for fighting power).
/// </summary>
public enum EmAttribute
{
    AtrHP = 0,
    AtrAtk,
    AtrDef,
    AtrHit,
    AtrDge,
    AtrCrit,
}
