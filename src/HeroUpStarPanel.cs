/*
 * Shows a star-level raise: icon and quality frame on both sides, one star-level scene, and growth
 * stats before and after. Show sets the sprites first. ShuXingDateOld then scales the model's
 * growth values by the factor of the previous star level, and ShuXingDateNew by the factor of the
 * current one. Each reads the ModelConfigItem of general_id.
 */
using UnityEngine;

public class HeroUpStarPanel : SUIMaskPanel
{
	public UISprite SprIcon;
	public UISprite SprIcon1;
	public UISprite frameIcon;
	public UISprite frameIcon1;
	public GameObject[] Scene;
	public UILabel Lab_atk_o;
	public UILabel Lab_def_o;
	public UILabel Lab_crt_o;
	public UILabel Lab_hit_o;
	public UILabel Lab_dge_o;
	public UILabel Lab_hp_o;
	public UILabel Lab_atk;
	public UILabel Lab_def;
	public UILabel Lab_crt;
	public UILabel Lab_hit;
	public UILabel Lab_dge;
	public UILabel Lab_hp;

	public void Show(SerData.HeroRes obj)
	{
		frameIcon.spriteName = "frame" + obj.general.quality;
		frameIcon1.spriteName = "frame" + obj.general.quality;
		// General id 4999000 picks its icon by PlayerData.Sex: 0 keeps the id, and any other value
		// uses sprite 4999001.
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
			SprIcon1.spriteName = obj.general.general_id.ToString();
			SprIcon.spriteName = obj.general.general_id.ToString();
		}
		// Star levels 2 to 5 activate Scene[0] to Scene[3] respectively and hide the rest; any
		// other level leaves every scene as it was.
		if (obj.general.star_level == 2)
		{
			Scene[0].SetActive(true);
			Scene[1].SetActive(false);
			Scene[2].SetActive(false);
			Scene[3].SetActive(false);
		}
		else if (obj.general.star_level == 3)
		{
			Scene[0].SetActive(false);
			Scene[1].SetActive(true);
			Scene[2].SetActive(false);
			Scene[3].SetActive(false);
		}
		else if (obj.general.star_level == 4)
		{
			Scene[0].SetActive(false);
			Scene[1].SetActive(false);
			Scene[2].SetActive(true);
			Scene[3].SetActive(false);
		}
		else if (obj.general.star_level == 5)
		{
			Scene[0].SetActive(false);
			Scene[1].SetActive(false);
			Scene[2].SetActive(false);
			Scene[3].SetActive(true);
		}
		ShuXingDateOld(obj);
		ShuXingDateNew(obj);
	}

	private void ShuXingDateOld(SerData.HeroRes obj)
	{
		// Example: star_level 3 gives factor 1.5 here against 2 in ShuXingDateNew, so GrowAtk 10
		// shows "15.0", then "20.0". At star 1 the lookup of 0 falls to the default 1, matching
		// the new side.
		var starFactor = GetStarXishu(obj.general.star_level - 1);
		ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(obj.general.general_id);
		Lab_atk_o.text = (config.GrowAtk * starFactor).ToString("0.0");
		Lab_def_o.text = (config.GrowDef * starFactor).ToString("0.0");
		Lab_crt_o.text = (config.GrowCrt * starFactor).ToString("0.0");
		Lab_hit_o.text = (config.GrowHit * starFactor).ToString("0.0");
		Lab_dge_o.text = (config.GrowDge * starFactor).ToString("0.0");
		Lab_hp_o.text = (config.GrowHp * starFactor).ToString("0.0");
	}

	private void ShuXingDateNew(SerData.HeroRes obj)
	{
		var starFactor = GetStarXishu(obj.general.star_level);
		ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(obj.general.general_id);
		Lab_atk.text = (config.GrowAtk * starFactor).ToString("0.0");
		Lab_def.text = (config.GrowDef * starFactor).ToString("0.0");
		Lab_crt.text = (config.GrowCrt * starFactor).ToString("0.0");
		Lab_hit.text = (config.GrowHit * starFactor).ToString("0.0");
		Lab_dge.text = (config.GrowDge * starFactor).ToString("0.0");
		Lab_hp.text = (config.GrowHp * starFactor).ToString("0.0");
	}

	/// <summary>
	/// Levels 1 to 5 map to 1, 1.5, 2, 2.5 and 3; any other level gives 1.
	/// </summary>
	private float GetStarXishu(int lv)
	{
		switch (lv)
		{
		case 1:
			return 1f;
		case 2:
			return 1.5f;
		case 3:
			return 2f;
		case 4:
			return 2.5f;
		case 5:
			return 3f;
		default:
			return 1f;
		}
	}
}
