/*
 * Drives one equipment slot, chosen by this GameObject's name. Show reads Hvp.Data: an equipped
 * part shows its icon and grade frame. Otherwise the slot's required equipment is looked up in the
 * hero list config, and Chazhao decides whether it is owned or composable. That picks between a
 * state sprite set by CheckState and the HaventEquipe marker.
 */
using System;
using UnityEngine;

public class HeroViewEquip : MonoBehaviour
{
	public HeroPanel Hvp;

	public UISprite Spr_equip;

	public UISprite Spr_state;

	public int State;

	public UISprite Spr_frame;

	public UISprite HaventEquipe;

	/// <summary>
	/// Returns 3 at once when propId is given and owned; otherwise counts the ready compound
	/// components, where 3 means all of them. A first component with too few owned pieces can still
	/// count when its own compound recursively returns 3.
	/// </summary>
	private int Chazhao(int id, int propId = -1)
	{
		if (propId != -1)
		{
			var gunFromGoodIds = PlayerData.GetOnePropByCfgID(propId);
			if (gunFromGoodIds != null)
			{
				return 3;
			}
		}
		var readyCount = 0;
		EquipCompoundConfigItem config = ConfigManager.GetConfig<EquipCompoundConfigItem>(id);
		if (config == null)
		{
			return 0;
		}
		if (config.Equip1 == 0)
		{
			var notGetEqip = PlayerData.GetOnePropByCfgID(config.Equip1);
			if (notGetEqip != null)
			{
				if (notGetEqip.Count >= config.Equip1_count)
				{
					readyCount++;
				}
				else
				{
					return 0;
				}
			}
			else
			{
				return 0;
			}
		}
		else
		{
			var gunFromGoodIds = PlayerData.GetOnePropByCfgID(config.Equip1);
			if (gunFromGoodIds == null)
			{
				EquipmentConfigItem equipConfig = ConfigManager.GetConfig<EquipmentConfigItem>(config.Equip1);
				if (Chazhao(equipConfig.CompoundId, -1) == 3)
				{
					readyCount++;
				}
			}
			else if (gunFromGoodIds.Count < config.Equip1_count)
			{
				EquipmentConfigItem equipConfig = ConfigManager.GetConfig<EquipmentConfigItem>(config.Equip1);
				if (Chazhao(equipConfig.CompoundId, -1) == 3)
				{
					readyCount++;
				}
			}
			else
			{
				readyCount++;
			}
		}
		// With no second component, 2 is added, so a lone ready first component reaches 3; with no
		// third component, 1 is added. Example: Equip1 and Equip2 owned in full and Equip3 of 0
		// give 1 + 1 + 1 = 3.
		if (config.Equip2 == 0)
		{
			readyCount += 2;
			return readyCount;
		}
		var gunFromGoodIds2 = PlayerData.GetOnePropByCfgID(config.Equip2);
		if (gunFromGoodIds2 != null && gunFromGoodIds2.Count >= config.Equip2_count)
		{
			readyCount++;
		}
		if (config.Equip3 == 0)
		{
			readyCount++;
			return readyCount;
		}
		var gunFromGoodIds3 = PlayerData.GetOnePropByCfgID(config.Equip3);
		if (gunFromGoodIds3 != null && gunFromGoodIds3.Count >= config.Equip3_count)
		{
			readyCount++;
		}
		return readyCount;
	}

	/// <summary>
	/// Sets the state sprite and State code from ownership and level. Not owned gives "13"/155
	/// below the prop's Level and "15"/15 otherwise; owned gives "13"/144 or "14"/14. A missing
	/// PropConfigItem counts as the level being met.
	/// </summary>
	private void CheckState(int equipId)
	{
		var propData = PlayerData.GetOnePropByCfgID(equipId);
		if (propData == null)
		{
			PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(equipId);
			if (config != null && Hvp.Data.BattleData.Level < config.Level)
			{
				Spr_state.spriteName = "13";
				State = 155;
			}
			else
			{
				Spr_state.spriteName = "15";
				State = 15;
			}
		}
		else
		{
			PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(equipId);
			if (config != null && Hvp.Data.BattleData.Level < config.Level)
			{
				Spr_state.spriteName = "13";
				State = 144;
			}
			else
			{
				Spr_state.spriteName = "14";
				State = 14;
			}
		}
	}

	/// <summary>
	/// Names "0" to "4" pick Equip1 to Equip5 of the hero list row; any other name picks Equip6.
	/// </summary>
	private int GetEquipId(HeroListConfigItem cfg)
	{
		string name;
		switch (name = base.name)
		{
		case "0":
			return cfg.Equip1;
		case "1":
			return cfg.Equip2;
		case "2":
			return cfg.Equip3;
		case "3":
			return cfg.Equip4;
		case "4":
			return cfg.Equip5;
		}
		return cfg.Equip6;
	}

	/// <summary>
	/// Maps the same names to part keys 9, 1, 2, 5 and 7, and any other name to 8; these keys index
	/// EquipmentDatas.
	/// </summary>
	private int GetPartId()
	{
		string name;
		switch (name = base.name)
		{
		case "0":
			return 9;
		case "1":
			return 1;
		case "2":
			return 2;
		case "3":
			return 5;
		case "4":
			return 7;
		}
		return 8;
	}

	public void Show(GameData.RedHeroData data)
	{
		if (Hvp.Data.EquipmentDatas == null)
		{
			Spr_frame.enabled = false;
			// The config key joins model id and quality; for example, ID 1001 at quality 3 gives
			// "1001_3".
			HeroListConfigItem config = ConfigManager.GetConfig<HeroListConfigItem>(Hvp.Data.ModelData.ID + "_" + Hvp.Data.BattleData.Quality);
			EquipmentConfigItem equipConfig = ConfigManager.GetConfig<EquipmentConfigItem>(GetEquipId(config));
			if (equipConfig != null && Chazhao(equipConfig.CompoundId, GetEquipId(config)) == 3)
			{
				Spr_state.enabled = true;
				Spr_equip.enabled = false;
                HaventEquipe.enabled = false;
				CheckState(GetEquipId(config));
			}
			else
			{
				Spr_state.enabled = false;
				Spr_equip.enabled = false;
                HaventEquipe.enabled = true;
			}
		}
		else if (Hvp.Data.EquipmentDatas.ContainsKey(GetPartId()))
		{
			// For an equipped part, the icon comes from the PropConfigItem of its RealID, and the
			// frame is "frame" plus its Grade.
			Spr_state.enabled = false;
			Spr_equip.enabled = true;
			Spr_frame.enabled = true;
            HaventEquipe.enabled = false;
			PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(Hvp.Data.EquipmentDatas[GetPartId()].RealID);
			Spr_equip.spriteName = config.Icon;
			Spr_frame.spriteName = "frame" + config.Grade;
		}
		else
		{
			// Same check as when EquipmentDatas is null; Spr_frame stays hidden in both outcomes.
			HeroListConfigItem config = ConfigManager.GetConfig<HeroListConfigItem>(Hvp.Data.ModelData.ID + "_" + Hvp.Data.BattleData.Quality);
			EquipmentConfigItem equipConfig = ConfigManager.GetConfig<EquipmentConfigItem>(GetEquipId(config));
			if (equipConfig != null && Chazhao(equipConfig.CompoundId, GetEquipId(config)) == 3)
			{
				Spr_state.enabled = true;
				Spr_equip.enabled = false;
				Spr_frame.enabled = false;
                HaventEquipe.enabled = false;
				CheckState(GetEquipId(config));
			}
			else
			{
				Spr_state.enabled = false;
				Spr_equip.enabled = false;
				Spr_frame.enabled = false;
                HaventEquipe.enabled = true;
			}
		}
	}

	private void SetState(EmGridState state)
	{
		EmGridState emGridState = state;
		switch (emGridState)
		{
		case EmGridState.NoEquip:
			break;
		case EmGridState.NeedCompose:
			break;
		case EmGridState.NeedEquip:
			break;
		case EmGridState.NeedLevel:
			break;
		case EmGridState.Equiped:
			break;
		default:
			throw new ArgumentOutOfRangeException("state");
		}
	}

	private enum EmGridState
	{
		NoEquip,
		NeedCompose,
		NeedEquip,
		NeedLevel,
		Equiped
	}
}
