/// <summary>
/// Kinds of PVE battle.
/// </summary>
public enum EmPVEType
{
    Normal = 0,
    Day,
    Piece,
    Thief,
}
