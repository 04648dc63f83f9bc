/*
 * Fills the player's own row in the second panel with icon, name, level, current rank and best
 * rank.
 */
using UnityEngine;

public class RkTop1: MonoBehaviour 
{
	public UISprite Spr_icon;

	public UILabel[] Lab_name_lv_pm_maxPm;

	public void Show(PvpPm2 obj)
	{
		// The icon name is 4999000 plus sex, e.g. sex 1 gives "4999001".
		Spr_icon.spriteName = (4999000 + PlayerData.RoleData.sex).ToString();
		Lab_name_lv_pm_maxPm[0].text = PlayerData.RoleData.r_name;
		Lab_name_lv_pm_maxPm[1].text = PlayerData.RoleData.level.ToString();
		// Only rank is tested. When it is null, both rank labels show localized text and max_rank
		// is not read.
		if(obj.athleticRank.info.rank == null)
		{
			Lab_name_lv_pm_maxPm[2].text = ZhcnFlag.SpecialMarkBegin 
								+ LocalizationManager.Instance.GATData.Get("RkTop1.cs_0") 
								+ ZhcnFlag.SpecialMarkEnd;
			Lab_name_lv_pm_maxPm[3].text = ZhcnFlag.SpecialMarkBegin 
								+ LocalizationManager.Instance.GATData.Get("RkTop1.cs_1") 
								+ ZhcnFlag.SpecialMarkEnd;
		}else
		{
			Lab_name_lv_pm_maxPm[2].text = obj.athleticRank.info.rank;
			Lab_name_lv_pm_maxPm[3].text = obj.athleticRank.info.max_rank;
		}
	}
}
