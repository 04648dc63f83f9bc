/// <summary>
/// The music player of a battle field.
/// </summary>
public class BattleMusicPlayer : MusicPlayer
{
}
