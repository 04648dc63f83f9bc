/// <summary>
/// A state that a state manager switches to and from.
/// </summary>
public interface IState
{
    bool IsPlaying { get; }
    void Init(params object[] args);
    void OnActive();
    void OnDective();
}
