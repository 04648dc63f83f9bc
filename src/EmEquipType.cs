/// <summary>
/// Equipment kind, column 19 of EquipmentData.
/// </summary>
public enum EmEquipType
{
}
