using System.Collections;

/// <summary>
/// Told when the player's level rises.
/// </summary>
public interface IMsgLevelUp
{
    IEnumerator OnLevelUp();
}
