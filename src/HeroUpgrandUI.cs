/*
 * Shows a quality upgrade: old and new quality frames, the icon pair, the previous stats passed in
 * as text, the gain for each stat, and optionally a skill. Show writes the old values first,
 * because StateNew parses those same labels back as integers. Each gain is the server value minus
 * the old label, minus the weapon-level equipment bonus and the summed gem bonus. Which skill, if
 * any, appears depends on the static HeroPanel.m_color.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroUpgrandUI : SUIMaskPanel
{
	public UISprite SprIcon;
	public UISprite SprIcon1;
	public UISprite SkillIcon;
	public UISprite FrameIcon_WithSkill;
	public UISprite FrameIcon1_WithSkill;
	public UISprite FrameIcon_NoSkill;
	public UISprite FrameIcon1_NoSkill;
	public UILabel LabAtkO;
	public UILabel LabDefO;
	public UILabel LabCrtO;
	public UILabel LabHitO;
	public UILabel LabDgeO;
	public UILabel LabHpO;
	public UILabel AddLabAtk;
	public UILabel AddLabDef;
	public UILabel AddLabCrt;
	public UILabel AddLabHit;
	public UILabel AddLabDge;
	public UILabel AddLabHp;
	public UILabel SkillName;
	public UILabel SkillText;
	public GameObject SceneWithScene;
	public GameObject SceneNoScene;

	private float m_coefficient1;
	private float m_coefficient2;
	private float m_coefficient3;
	private float m_buffCoefficient1;
	private float m_buffCoefficient2;
	private float m_buffCoefficient3;

	public void Show(SerData.HeroRes obj, string atk, string def, string hp, string hit, string dge, string crt)
	{
		ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(obj.general.general_id);
        int pcolor = HeroPanel.m_color;
		// Left frames show quality minus 1 and right frames the current quality; for example,
		// quality 4 gives "frame3" and "frame4".
		FrameIcon_WithSkill.spriteName = "frame" + (obj.general.quality - 1);
		FrameIcon1_WithSkill.spriteName = "frame" + obj.general.quality;
		FrameIcon_NoSkill.spriteName = "frame" + (obj.general.quality - 1);
		FrameIcon1_NoSkill.spriteName = "frame" + obj.general.quality;
        if (obj.general.general_id == 4999000)
        {
            if (PlayerData.Sex == 0)
            {
                SprIcon.spriteName = obj.general.general_id.ToString();
                SprIcon1.spriteName = obj.general.general_id.ToString();
            }
            else
            {
                SprIcon.spriteName = 4999001.ToString();
                SprIcon1.spriteName = 4999001.ToString();
            }
        }
        else
        {
            SprIcon.spriteName = obj.general.general_id.ToString();
            SprIcon1.spriteName = obj.general.general_id.ToString();
        }
		// StateOld must run first: StateNew reads LabHpO and the other old labels back with
		// int.Parse, so the passed strings must be plain integers.
		StateOld(atk, def, hp, hit, dge, crt);
		StateNew(obj);
        // m_color 1 shows LitSkillID and 2 shows LitSkillID2; any other value skips
        // ShowSkillManage, leaving the skill scenes as they were.
        if (pcolor == 1)
        {
            ShowSkillManage(pcolor, config.LitSkillID, obj);
        }
        else if (pcolor == 2)
        {
            ShowSkillManage(pcolor, config.LitSkillID2, obj);
        }
	}

	private void StateOld(string _atk, string _def, string _hp, string _hit, string _dge, string _crt)
	{
		LabAtkO.text = _atk;
		LabDefO.text = _def;
		LabCrtO.text = _crt;
		LabHitO.text = _hit;
		LabDgeO.text = _dge;
		LabHpO.text = _hp;
	}

	private void StateNew(SerData.HeroRes obj)
	{
		// Raw difference between the server's new value and the old label. Dodge, crit and agile
		// are floats, so their differences are truncated toward zero by the int cast; the hit gain
		// comes from agile.
		var hpDiff = obj.general.hp_max - int.Parse(LabHpO.text);
		var atkDiff = obj.general.attack_max - int.Parse(LabAtkO.text);
		var defDiff = obj.general.defense - int.Parse(LabDefO.text);
		var dgeDiff = (int)(obj.general.dodge - (float)int.Parse(LabDgeO.text));
		var crtDiff = (int)(obj.general.crit - (float)int.Parse(LabCrtO.text));
		var hitDiff = (int)(obj.general.agile - (float)int.Parse(LabHitO.text));
		var equipAtk = 0;
		var equipDef = 0;
		var equipHp = 0;
		var equipHit = 0;
		var equipDge = 0;
		var equipCrt = 0;
		ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(obj.general.general_id);
		// Each equipment bonus is the model's He value times the multiplier in the weapon_level
		// row, truncated; with no row, every bonus stays 0.
		HeroEquipLevelConfigItem levelConfig = ConfigManager.GetConfig<HeroEquipLevelConfigItem>(obj.general.weapon_level);
		if (levelConfig != null)
		{
			equipAtk = (int)((float)config.HeAtk * levelConfig.Atk);
			equipDef = (int)((float)config.HeDef * levelConfig.Def);
			equipHp = (int)((float)config.HeHp * levelConfig.HP);
			equipHit = (int)((float)config.HeHit * levelConfig.Hit);
			equipDge = (int)((float)config.HeDge * levelConfig.Dge);
			equipCrt = (int)((float)config.HeCrit * levelConfig.Crit);
		}
		var gemAtk = 0;
		var gemHp = 0;
		var gemCrt = 0;
		var gemHit = 0;
		var gemDef = 0;
		var gemDge = 0;
		CacheData instance = AppRoot.GetInstance<CacheData>();
		Dictionary<int, GemConfigItem> heroGemConfig = instance.GetHeroGemConfig(obj.general.general_id);
		// Sums only positive fields over every entry of the gem dictionary CacheData returns for
		// this general; null entries and zero or negative fields add nothing.
		if (heroGemConfig != null)
		{
			foreach (var current in heroGemConfig)
			{
				var gemConfigItem = current.Value as GemConfigItem;
				if (gemConfigItem != null)
				{
					if (gemConfigItem.GemAttack > 0)
					{
						gemAtk += gemConfigItem.GemAttack;
					}
					if (gemConfigItem.GemDefense > 0)
					{
						gemDef += gemConfigItem.GemDefense;
					}
					if (gemConfigItem.GemDodge > 0)
					{
						gemDge += gemConfigItem.GemDodge;
					}
					if (gemConfigItem.GemLife > 0)
					{
						gemHp += gemConfigItem.GemLife;
					}
					if (gemConfigItem.GemCrit > 0)
					{
						gemCrt += gemConfigItem.GemCrit;
					}
					if (gemConfigItem.GemHit > 0)
					{
						gemHit += gemConfigItem.GemHit;
					}
				}
			}
		}
		// The "+" prefix is chosen from the raw difference, before the bonuses are taken off.
		// Example: hp_max 1200, old "1000", equipHp 50 and gemHp 30 give hpDiff 200 and the text
		// "+120".
		if (hpDiff >= 0)
		{
			AddLabHp.text = "+" + (hpDiff - equipHp - gemHp);
		}
		else
		{
			AddLabHp.text = (hpDiff - equipHp - gemHp).ToString();
		}
		if (atkDiff >= 0)
		{
			AddLabAtk.text = "+" + (atkDiff - equipAtk - gemAtk);
		}
		else
		{
			AddLabAtk.text = (atkDiff - equipAtk - gemAtk).ToString();
		}
		if (defDiff >= 0)
		{
			AddLabDef.text = "+" + (defDiff - equipDef - gemDef);
		}
		else
		{
			AddLabDef.text = (defDiff - equipDef - gemDef).ToString();
		}
		if (dgeDiff >= 0)
		{
			AddLabDge.text = "+" + (dgeDiff - equipDge - gemDge);
		}
		else
		{
			AddLabDge.text = (dgeDiff - equipDge - gemDge).ToString();
		}
		if (crtDiff >= 0)
		{
			AddLabCrt.text = "+" + (crtDiff - equipCrt - gemCrt);
		}
		else
		{
			AddLabCrt.text = (crtDiff - equipCrt - gemCrt).ToString();
		}
		if (hitDiff >= 0)
		{
			AddLabHit.text = "+" + (hitDiff - equipHit - gemHit);
		}
		else
		{
			AddLabHit.text = (hitDiff - equipHit - gemHit).ToString();
		}
	}

	private void ReadLitSkillName(int skillid)
	{
		// A missing skill config returns early, here and in ReadLitSkillText, leaving the label
		// text untouched.
		SkillConfigItem config = ConfigManager.GetConfig<SkillConfigItem>(skillid);
		if (config == null)
		{
			return;
		}
		SkillName.text = config.SkillName;
	}

	private void ReadLitSkillText(int skillid, SerData.HeroRes obj)
	{
		SkillConfigItem config = ConfigManager.GetConfig<SkillConfigItem>(skillid);
		if (config == null)
		{
			return;
		}
		// Skill level is small_skill_lvl at quality 2, skill_lv3 at quality 6 and 0 at any other
		// quality, where each formula reduces to its third coefficient.
		var skillLevel = 0;
		if (obj.general.quality == 2)
		{
			skillLevel = obj.general.small_skill_lvl;
		}
		else if (obj.general.quality == 6)
		{
			skillLevel = obj.general.skill_lv3;
		}
		// Placeholders in Des are replaced in turn: "#" by the first buff value, "&" by the second
		// and "@" by the hurt value. A zero buff id leaves its placeholder in place.
		SkillText.text = config.Des;
		if (config.BufferID != 0)
		{
			BuffConfigItem buffConfig = ConfigManager.GetConfig<BuffConfigItem>(config.BufferID);
			// The value is c1 squared times level, plus c2 times level, plus c3, truncated and
			// made positive. Example: c1 2, c2 3 and c3 -50 at level 4 give 16 + 12 - 50 = -22,
			// shown as "22".
			var buffValue = Mathf.Pow(buffConfig.Coefficient1, 2f) * (float)skillLevel + buffConfig.Coefficient2 * (float)skillLevel + buffConfig.Coefficient3;
			buffValue = (float)Mathf.Abs((int)buffValue);
			SkillText.text = SkillText.text.Replace("#", buffValue.ToString());
		}
		if (config.BufferID2 != 0)
		{
			BuffConfigItem buffConfig = ConfigManager.GetConfig<BuffConfigItem>(config.BufferID2);
			var buffValue = Mathf.Pow(buffConfig.Coefficient1, 2f) * (float)skillLevel + buffConfig.Coefficient2 * (float)skillLevel + buffConfig.Coefficient3;
			buffValue = (float)Mathf.Abs((int)buffValue);
			SkillText.text = SkillText.text.Replace("&", buffValue.ToString());
		}
		var hurtValue = Mathf.Pow(config.HurtCoefficient1, 2f) * (float)skillLevel + config.HurtCoefficient2 * (float)skillLevel + config.HurtCoefficient3;
		hurtValue = (float)Mathf.Abs((int)hurtValue);
		SkillText.text = SkillText.text.Replace("@", hurtValue.ToString());
	}

	private void ShowSkillManage(int skill, int skillid, SerData.HeroRes obj)
	{
		// Values 1 and 2 behave the same: they fill the name and text, show the with-skill scene
		// and use the skill id as the icon sprite. Any other value shows the no-skill scene and
		// clears the icon.
		if (skill == 1)
		{
			ReadLitSkillName(skillid);
			ReadLitSkillText(skillid, obj);
			SceneWithScene.SetActive(true);
			SceneNoScene.SetActive(false);
			SkillIcon.spriteName = skillid.ToString();
		}
		else if (skill == 2)
		{
			ReadLitSkillName(skillid);
			ReadLitSkillText(skillid, obj);
			SceneWithScene.SetActive(true);
			SceneNoScene.SetActive(false);
			SkillIcon.spriteName = skillid.ToString();
		}
		else
		{
			SceneWithScene.SetActive(false);
			SceneNoScene.SetActive(true);
			SkillIcon.spriteName = null;
		}
	}

	/// <summary>
	/// Close button handler; Close comes from SUIMaskPanel.
	/// </summary>
	public void Brt_X()
	{
		Close();
	}
}
