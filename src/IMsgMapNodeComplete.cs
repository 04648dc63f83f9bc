using System.Collections;

/// <summary>
/// Told when a map node's battle is won.
/// </summary>
public interface IMsgMapNodeComplete
{
    IEnumerator OnMapNodeComplete(IBattleArg arg);
}
