/*
 * Puts the node at rest: it plays the victory pose once the game is over and its side won (IsWin
 * for left nodes, not IsWin for right ones), and plays idle otherwise.
 */
using UnityEngine;

public class ANoneAction : ArenaNodeAction
{
	public override bool IsPlaying { get { return false; } }

	public override void OnActive()
	{
		if (Node != null)
		{
			if (Battle.GameOver && ((Battle.IsWin && Node.IsLeft) || (!Battle.IsWin && !Node.IsLeft)))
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
