/// <summary>
/// Which of a skill's effects to show: the one on the caster while it plays, or the one on the
/// target it hits.
/// </summary>
public enum EffectPlayType
{
    Play,
    Hit,
}
