/// <summary>
/// A thief that appeared on a campaign stage (the stage list hands it to StagePanel.GetThief).
/// </summary>
public class Thief
{
}
