/// <summary>
/// Animation clips of a unit; the first two are the attacks a random 0/1 picks.
/// </summary>
public enum EmAnimation
{
    Atk11 = 0,
    Atk12 = 1,
    Idle11,
    Idle12,
    Run11,
    Walk11,
    Skill11,
    SpSkill11,
    Dead11,
    Victory11,
}
