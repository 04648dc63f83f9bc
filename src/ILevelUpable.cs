/// <summary>
/// A reply that can carry the role's level-up rewards.
/// </summary>
public interface ILevelUpable
{
    LevelUpData roleUpgradeAwards { get; }
}
