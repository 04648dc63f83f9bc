/*
 * Idle state. On activation, nodes on the winning side of a finished battle play victory, and all
 * other nodes play idle.
 */
using UnityEngine;

  [AddComponentMenu("SGZ/Battle/NoneAction/NoneAction")]
public class NoneAction : BattleNodeAction
{
    public override bool IsPlaying
    {
        get
        {
            return false;
        }
    }

    public override void OnActive()
    {
        if (Node != null)
        {
            // IsWin marks a left-side win, so left nodes celebrate when it is true and right nodes
            // when it is false.
            if ( Battle.GameOver && ((Battle.IsWin && Node.IsLeft) || (!Battle.IsWin && !Node.IsLeft)) )
            {
                Node.PlayVictory();
            }
            else
            {
                Node.PlayIdleAni();
            }
        }
    }
}
