/*
 * Shows six growth stats scaled by star level. It uses the god general's model config in place of
 * ModelData when God_general_id is positive and that config is found.
 */
using UnityEngine;

public class HeroPartner : MonoBehaviour
{
	public UILabel Lab_atk;
	public UILabel Lab_def;
	public UILabel Lab_crt;
	public UILabel Lab_hit;
	public UILabel Lab_dge;
	public UILabel Lab_hp;

	public void ShuaxinLab(GameData.RedHeroData rhd)
	{
		// Example: GrowAtk 8 at star level 4 gives factor 2.5, so Lab_atk shows "20.0".
		var starFactor = GetStarXishu((int)rhd.BattleData.StarLevel);
        var pData = rhd.ModelData;
        if (rhd.God_general_id > 0)
        {
            var modelCfg = ConfigManager.GetConfig<ModelConfigItem>(rhd.God_general_id);
            if (modelCfg != null)
            {
                pData = modelCfg;
            }
        }
		Lab_atk.text = (pData.GrowAtk * starFactor).ToString("0.0");
		Lab_def.text = (pData.GrowDef * starFactor).ToString("0.0");
		Lab_crt.text = (pData.GrowCrt * starFactor).ToString("0.0");
		Lab_hit.text = (pData.GrowHit * starFactor).ToString("0.0");
		Lab_dge.text = (pData.GrowDge * starFactor).ToString("0.0");
		Lab_hp.text = (pData.GrowHp * starFactor).ToString("0.0");
	}

	/// <summary>
	/// Maps stars 1 to 5 onto 1, 1.5, 2, 2.5 and 3; any other level falls back to 1.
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
}
