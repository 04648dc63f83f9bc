using System.Collections.Generic;
using GameData;

/// <summary>
/// The player's side of a battle or a defence layout: red heroes and black units.
/// </summary>
public interface IBattleDefArg
{
    List<RedHeroData> Heros { get; }
    List<BlackHeroData> Units { get; }
}
