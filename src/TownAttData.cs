/// <summary>
/// A town's (its castle's) numbers in one battle, as text for the battle security report.
/// </summary>
public class TownAttData
{
    public string BuildingStartHp = string.Empty;
    public string BuildingEndHp = string.Empty;
    public string BuildingAreaMax = string.Empty;
    public string BuildingAtkCount = string.Empty;
    public string BuildingAtkMax = string.Empty;
    public string BuildingAtkMin = string.Empty;
    public string BuildingAtkTotal = string.Empty;
    public string BuildingHurtCount = string.Empty;
    public string BuildingHurtMax = string.Empty;
    public string BuildingHurtMin = string.Empty;
    public string BuildingHurtTotal = string.Empty;
}
