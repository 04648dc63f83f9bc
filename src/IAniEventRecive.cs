/// <summary>
/// Receives the frame events of an animation clip (the hit frame of an attack), forwarded by
/// AnimationChecker.
/// </summary>
public interface IAniEventRecive
{
    void OnFrameEvent(int evttype);
}
