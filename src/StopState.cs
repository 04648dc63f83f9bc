/*
 * Holds a unit still while it is paused, counting as playing for as long as the node is paused. At
 * game over the winning side plays its victory animation and the other side idles; otherwise
 * activation stops the animation and deactivation resumes it.
 */
using UnityEngine;

public class StopState : BattleNodeAction
{
    public override bool IsPlaying
    {
        get { return Node.IsPasue; }
    }

    public override void OnActive()
    {
        if (Battle.GameOver)
        {
            // IsWin is read from the left side's view: left units celebrate a win and right units
            // a loss.
            if ((Battle.IsWin && Node.IsLeft) || (!Battle.IsWin && !Node.IsLeft))
            {
                Node.PlayVictory();
            }
            else
            {
                Node.PlayIdleAni();
            }
        }
        else
        {
            if (Node != null)
            {
                var anit = Node.Ani;
                if (anit != null)
                {
                    anit.Stop();
                }
            }
        }
    }

    public override void OnDective()
    {
        if (Node != null)
        {
            var anit = Node.Ani;
            if (anit != null)
            {
                anit.Play();
            }
        }
    }
}
