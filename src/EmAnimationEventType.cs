/// <summary>
/// Frame event kinds (the Type of an animation event).
/// </summary>
public enum EmAnimationEventType
{
}
