/*
 * Records a PvP battle as its starting argument plus a timed list of operations, and turns the
 * whole report into LitJson text and back. Callers build a report with the argument constructor,
 * which creates the empty command list, then append steps. The parameterless constructor leaves
 * Cmds null unless deserialization supplies it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class PvPBattleReport {
	public PvPBattleReport()
	{
	}

	public PvPBattleReport(PVPBattleArg arg)
	{
		Arg = arg;
		Cmds = new List<BattleOperation>();
	}
    
	public List<BattleOperation> Cmds { get; set; }

	public PVPBattleArg Arg { get; set; }

	public float AtkTime { get; set; }

	public float StopTime { get; set; }

	/// <summary>
	/// Args holds x, row, bid, cfgid and level as strings, in that order, and the step is stored
	/// with Type 3.
	/// </summary>
	public void AddNodeAddStep(float time, float x, int row, int bid, string cfgid, int level)
	{
		BattleOperation cmd = new BattleOperation()
		{
			Time = time,
			Type = 3,
			Args = new List<string>() { x.ToString(), row.ToString(), bid.ToString(), cfgid, level.ToString() }
		};

		AddStep(cmd);
	}

	/// <summary>
	/// Null commands are skipped; Cmds must already exist, so this needs a report built with an
	/// argument or one whose JSON carried Cmds.
	/// </summary>
	void AddStep(BattleOperation cmd)
	{
		if (cmd != null)
		{
			Cmds.Add(cmd);
		}
	}

	public static PvPBattleReport CreatePvPReportFrom(string str)
	{
		var report = JsonMapper.ToObject<PvPBattleReport>(str, true);

		return report;
	}

	public string Serialize()
	{
		string str = JsonMapper.ToJson(this);
		return str;
	}

	/// <summary>
	/// Args holds bid, skillid and lv as strings, and this step also uses Type 3.
	/// </summary>
	public void AddSkillStep(float time, int bid, string skillid, int lv)
	{
		BattleOperation cmd = new BattleOperation()
		{
			Time = time,
			Type = 3,
			Args = new List<string>() { bid.ToString(), skillid, lv.ToString() }
		};

		AddStep(cmd);
	}
}

[Serializable]
public class BattleOperation
{
	public BattleOperation()
	{}

	public float Time { get; set; }

	public List<string> Args { get; set; }

	public int Type { get; set; }
}
