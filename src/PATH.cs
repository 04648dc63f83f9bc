/// <summary>
/// Which kind of resource a loader path names.
/// </summary>
public enum PATH
{
    SCENE,
    UI,
    MODEL,
}
