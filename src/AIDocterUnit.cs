using System.Collections.Generic;

/// <summary>
/// A healer's AI: instead of enemies it looks for the most wounded friend ahead within its reach
/// (buildings and itself left out) and uses its attack state, a heal, on it. With nobody wounded
/// in reach it walks on like any unit.
/// </summary>
public class AIDocterUnit : AINormalUnit
{
    protected override ActionCheckInfo GetAttackTargets()
    {
        List<BattleNode> friends = GetFriendTargets(Node.AtkAreaY, Node.AtkAreaX, Node.Row, false);
        BattleNode target = null;
        float lowest = 1f;
        foreach (BattleNode friend in friends)
        {
            if (friend == Node || (int)friend.HpMax <= 0)
            {
                continue;
            }
            float per = (int)friend.Hp / (float)(int)friend.HpMax;
            if (per < lowest)
            {
                lowest = per;
                target = friend;
            }
        }
        if (target == null)
        {
            return null;
        }
        return new ActionCheckInfo { MainTarget = target, Targets = new List<BattleNode> { target } };
    }
}
