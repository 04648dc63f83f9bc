/*
 * Replays timing from the PvPBattleReport in the battle's ReportBattleArg. Update adds frame time,
 * clears the preparation phase once AtkTime has passed, and gives up once StopTime has passed,
 * after which Update returns at once for good. A zero or negative time turns that trigger off.
 */
using UnityEngine;

public class BattleReportPlayer : MonoBehaviour
{
	private BattleField m_battle;

	private float m_time;

	private int m_index;

	private PvPBattleReport m_report;

	private ReportBattleArg m_arg;

	private bool m_leftatk;
	private bool m_atk;

	private bool m_stop;

	internal void Awake()
	{
		m_battle = GetComponent<BattleField>();
	}

	internal void Update()
	{
		if (m_stop)
			return;
		m_arg = m_battle.Arg as ReportBattleArg;
		if (m_arg == null)
			return;
		if (m_report == null)
			m_report = m_arg.Report;
		if (m_report == null)
			return;
		m_time += Time.deltaTime;
		if (m_report.AtkTime <= m_time && !m_atk && m_report.AtkTime > 0)
		{
			m_atk = true;
			m_battle.ClearPrepare();
		}
		if (m_report.StopTime <= m_time && !m_stop && m_report.StopTime > 0)
		{
			m_stop = true;
			m_battle.GiveUp();
		}
		// Moves m_index past the commands whose Time has been reached.
		for (int i = m_index; i < m_report.Cmds.Count; i++)
		{
			BattleOperation cmd = m_report.Cmds[i];
			if (cmd.Time <= m_time)
			{
				m_index=i+1;
			}
		}
	}
}
