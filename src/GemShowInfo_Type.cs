/// <summary>
/// Where a gem's info window was opened from.
/// </summary>
public enum GemShowInfo_Type
{
    E_GemShowInfoBag = 0,
    E_GemShowInfoEqp,
    E_GemShowInfoLoad,
}
