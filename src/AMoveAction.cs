/*
 * Walks the node along its x axis each frame while the game has started and no ArenaNode lies
 * ahead within the probe distance. It switches between move and idle animations as that changes.
 */
using UnityEngine;

public class AMoveAction : ArenaNodeAction
{
	bool m_actived;

	bool m_moveable;

	SkinnedMeshRenderer m_rds;

	BattleNode m_target;

	/// <summary>
	/// The first assignment after activation always plays an animation. Later assignments play one
	/// only when the value changes.
	/// </summary>
	private bool Moveable
	{
		get { return m_moveable; }
		set
		{
			if (!m_actived)
			{
				m_actived = true;
				m_moveable = value;
				if (m_moveable) Node.PlayMoveAni();
				else Node.PlayIdleAni();
				return;
			}

			if (m_moveable == value)
				return;

			m_moveable = value;
			if (m_moveable) Node.PlayMoveAni();
			else
			{
				Node.PlayIdleAni();
				m_moveable = false;  //攻击状态不移动
			}
		}
	}

	void Start()
	{
	}



	public override bool IsPlaying { get { return false; } }

	public override void OnActive()
	{
		base.OnActive();
		Moveable = true;
	}

	public override void OnDective()
	{
		// Resetting m_actived makes the next activation replay the animation even if the value is
		// unchanged.
		m_actived = false;
	}

	/// <summary>
	/// A moving node stops when another node is within 0.8, but a stopped node waits until none is
	/// within 1. This keeps it from flickering between states at the edge.
	/// </summary>
	float Gap { get { return m_moveable ? 0.8f : 1; } }

	void Update()
	{
		if (!Inited)
			return;

		Moveable = CanMove();
		if (Moveable)
		{
			Node.transform.Translate(Time.deltaTime * Node.MoveSpeed * MoveDir, 0, 0);
		}
	}

	protected virtual bool CanMove()
	{
		if (Battle == null || !Battle.GameStart)
		{
			return false;
		}
		var hits = Physics.RaycastAll(transform.position, new Vector3(MoveDir, 0, 0), Gap);
		if (hits != null && hits.Length > 0)
		{
			foreach(var data in hits)
			{
				// Colliders without an ArenaNode do not block movement.
				ArenaNode node = data.collider.GetComponent<ArenaNode>();
				if (node == null)
					continue;
				return false;
			}
		}
		return true;
	}
}
