/// <summary>
/// Holds an arena node still (after the match, or while another node's skill plays): its clip is
/// stopped, and it plays again when the state ends.
/// </summary>
public class AStopState : ArenaNodeAction
{
    public override bool IsPlaying
    {
        get { return false; }
    }

    public override void OnActive()
    {
        if (Node != null && Node.Ani != null)
        {
            Node.Ani.Stop();
        }
    }

    public override void OnDective()
    {
        if (Node != null && Node.Ani != null)
        {
            Node.Ani.Play();
        }
    }
}
