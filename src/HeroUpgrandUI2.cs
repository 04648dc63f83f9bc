/*
 * Shows a god-general upgrade: quality frames, an icon pair, growth stats scaled by the current
 * star level, and up to two skills. Stats and skills come from the ModelConfigItem of
 * God_general_id, while the icons use Data.GeneralID.
 */
using UnityEngine;

public class HeroUpgrandUI2 : SUIMaskPanel
{
	public UISprite SprIcon;
	public UISprite SprIcon1;
	public UISprite SkillIcon;
	public UISprite FrameIcon_WithSkill;
	public UISprite FrameIcon1_WithSkill;
	public UILabel LabAtkO;
	public UILabel LabDefO;
	public UILabel LabCrtO;
	public UILabel LabHitO;
	public UILabel LabDgeO;
	public UILabel LabHpO;
	public GameObject SkillPanel1;
	public GameObject SkillPanel2;
	public UISprite SkillIcon1;
	public UISprite SkillIcon2;
	public UILabel SkillLab1;
	public UILabel SkillLab2;

	private float m_coefficient1;
	private float m_coefficient2;
	private float m_coefficient3;
	private float m_buffCoefficient1;
	private float m_buffCoefficient2;
	private float m_buffCoefficient3;

	public void Show(GameData.RedHeroData obj)
	{
		ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(obj.God_general_id);
		// The left frame shows Quality minus 1 and the right frame Quality; for example, quality 6
		// gives "frame5" and "frame6".
		FrameIcon_WithSkill.spriteName = "frame" + ((int)obj.BattleData.Quality - 1);
		FrameIcon1_WithSkill.spriteName = "frame" + obj.BattleData.Quality;
		// Right icon names carry a "_" suffix; for example, general 4999000 with PlayerData.Sex
		// not 0 gives "4999001_".
		if (obj.Data.GeneralID == 4999000)
		{
			if (PlayerData.Sex == 0)
			{
				SprIcon.spriteName = obj.Data.GeneralID.ToString();
				SprIcon1.spriteName = obj.Data.GeneralID + "_";
			}
			else
			{
				SprIcon.spriteName = 4999001.ToString();
				SprIcon1.spriteName = 4999001.ToString() + "_";
			}
		}
		else
		{
			SprIcon.spriteName = obj.Data.GeneralID.ToString();
			SprIcon1.spriteName = obj.Data.GeneralID + "_";
		}
		StateOld(config.GrowAtk, config.GrowDef, config.GrowHp, config.GrowHit, config.GrowDge, config.GrowCrt, (int)obj.BattleData.StarLevel);
		ShowSkill(config.LitSkillID3, SkillIcon1, SkillLab1, SkillPanel1);
		ShowSkill(config.LitSkillID4, SkillIcon2, SkillLab2, SkillPanel2);
	}

	private void StateOld(float atk, float def, float hp, float hit, float dge, float crt, int level)
	{
		// Example: GrowHp 40 at star level 2 gives factor 1.5, so LabHpO shows "60.0".
		var starFactor = GetStarXishu(level);
		LabAtkO.text = (atk * starFactor).ToString("0.0");
		LabDefO.text = (def * starFactor).ToString("0.0");
		LabCrtO.text = (crt * starFactor).ToString("0.0");
		LabHitO.text = (hit * starFactor).ToString("0.0");
		LabDgeO.text = (dge * starFactor).ToString("0.0");
		LabHpO.text = (hp * starFactor).ToString("0.0");
	}

	/// <summary>
	/// Levels 1 to 5 map to 1, 1.5, 2, 2.5 and 3; any other level gives 1.
	/// </summary>
	private float GetStarXishu(int lv)
	{
		if (lv == 1)
		{
			return 1f;
		}
		if (lv == 2)
		{
			return 1.5f;
		}
		if (lv == 3)
		{
			return 2f;
		}
		if (lv == 4)
		{
			return 2.5f;
		}
		if (lv == 5)
		{
			return 3f;
		}
		return 1f;
	}

	/// <summary>
	/// Returns false, leaving the label unchanged, when no skill config exists for the id.
	/// </summary>
	private bool ReadLitSkillName(int skillid, UILabel skillName)
	{
		SkillConfigItem config = ConfigManager.GetConfig<SkillConfigItem>(skillid);
		if (config != null)
		{
			skillName.text = config.SkillName;
			return true;
		}
		return false;
	}

	private void ShowSkill(int skillid, UISprite uiIcon, UILabel uilab, GameObject obj)
	{
		// A panel is only ever activated here, never hidden: a zero or negative id, or a missing
		// config, leaves it in its prior state.
		if (skillid > 0)
		{
			if (!ReadLitSkillName(skillid, uilab))
			{
				return;
			}
			uiIcon.spriteName = skillid.ToString();
			obj.SetActive(true);
		}
	}

	public void Brt_X()
	{
		Close();
	}
}
