/*
 * Holds one battle unit's setup: level, model and icon names, AI, attack area, attack rate, move
 * speed, buff lists and skills. The constructor stores combat numbers in TssSdtFloat and TssSdtInt
 * wrappers through explicit casts and sets fixed rage values. Attributes copies the inherited
 * combat stats to and from an AttributeStruct.
 */
using System;
using System.Collections.Generic;
using LitJson;


[Serializable]
public class BattleNodeData : NodeDataBase
{
	public int Lv;

	public string ModelID;

	public string AI;

	public string IconName;

	public string CfgID;

	public string UID;

	public string Name;

	public int HeroID;

	public TssSdtFloat AtkAreaX;

	public TssSdtInt AtkAreaY;

	public float Size = 1f;

	public TssSdtFloat AtkRate;

	public TssSdtFloat MoveSpeed;

	public List<int> WarcraftBuffIDLst = new List<int>();

	public List<int> GemBuffIDLst = new List<int>();

	[NoneJson]
	public List<NodeSkillData> Skills = new List<NodeSkillData>();

	public BattleNodeData() {}

	/// <summary>
	/// Passing no skills leaves Skills null, because the argument replaces the empty list set by
	/// the field initializer.
	/// </summary>
	public BattleNodeData(
		int lv,
		float size,
		string modelID,
		string iconname,
		string ai,
		string cfgID,
		float atkAreaX,
		int atkAreaY,
		float atkRate,
		float moveSpeed,
		string name,
		int heroID,
		int heroType,
		int wingID,
		int GodId,
		bool autoskill,
		SoundConfigItem sound = null,
		List<NodeSkillData> skills = null)
	{
		this.Lv = lv;
		this.Size = size;
		this.ModelID = modelID;
		this.AI = ai;
		this.IconName = iconname;
		this.CfgID = cfgID;
		this.AtkAreaX = (TssSdtFloat)atkAreaX;
		this.AtkAreaY = (TssSdtInt)atkAreaY;
		this.AtkRate = (TssSdtFloat)atkRate;
		this.MoveSpeed = (TssSdtFloat)moveSpeed;
		this.Name = name;
		this.HeroID = heroID;
		this.HeroType = heroType;
		this.AutoSkill = autoskill;
		this.Sound = sound;
		this.Skills = skills;

		// Rage values are the same for every unit, whatever the arguments: 4, 3 and 1.5. Their
		// setters are private, and in this class only the constructor assigns them.
		SecondAngry = 4.0f;
		AttAngry = 3f;
		DefAngry = 1.5f;
		this.wing = wingID;
		this.god = GodId;
	}

	[NoneJson]
	public SoundConfigItem Sound { get; set; }

	public bool IsBoss { get; set; }

	public int HeroType { get; set; }

	public bool AutoSkill { get; set; }

	public int wing { get; set; }

	public int god { get; set; }

	public TssSdtFloat SecondAngry { get; private set; }

	public TssSdtFloat AttAngry { get; private set; }

	public TssSdtFloat DefAngry { get; private set; }

	[NoneJson]
	public AttributeStruct Attributes
	{
		get
		{
			// Each read builds a new AttributeStruct from the current inherited stats, so editing
			// the returned value changes nothing until it is assigned back through the setter.
			return new AttributeStruct
			{
				Atk = AtkMax,Crit = Crt,Def = Def,Dge = Dge,Hit = Hit,HpMax = MaxHp
			};
		}

		set
		{
			AtkMax = (TssSdtInt)value.Atk;
			Crt = (TssSdtFloat)value.Crit;
			Def = (TssSdtInt)value.Def;
			Dge = (TssSdtFloat)value.Dge;
			Hit = (TssSdtFloat)value.Hit;
			MaxHp = (TssSdtInt)value.HpMax;
		}
	}
}

/// <summary>
/// Per-skill numbers attached to a BattleNodeData through its Skills list.
/// </summary>
[Serializable]
public class NodeSkillData
{
	public string CfgID;

	public TssSdtInt AppendAtkMax;

	public TssSdtInt TrueHurt;

	public TssSdtFloat CD;

	public TssSdtFloat AtkAreaX;

	public TssSdtInt AtkAreaY;

	public TssSdtFloat SkillProb;

	public TssSdtInt BufferID;

	public TssSdtInt TargetType;

	public TssSdtInt Level;

	public int SeachType;

	public string SkillType;
}
