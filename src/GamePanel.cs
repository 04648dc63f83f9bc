/// <summary>
/// A main screen of a level (the town's main UI, the activity center, a friend's home). It does
/// not take the focus from the scene, and full-screen pop-ups hide it while they are up.
/// </summary>
public class GamePanel : SUIPanel
{
}
