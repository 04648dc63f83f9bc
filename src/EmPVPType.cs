/// <summary>
/// Kinds of PVP battle (who the opponent is).
/// </summary>
public enum EmPVPType
{
    Normal = 0,
    Friend,
    Revenge,
    Boss,
}
