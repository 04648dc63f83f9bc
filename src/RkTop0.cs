/*
 * Fills the player's own row in the first ranking panel: name, level, rank, tokens and a
 * rank-config sprite. It also switches the panel's column header text.
 */
using UnityEngine;

public class RkTop0 : MonoBehaviour 
{
	public RkDuanwei RankDw;
	public UISprite Spr_guanzhi;
	public UISprite[] spr_ph_fl;

	public UILabel[] Lab_name_lv_pm_zg_title;

	string str0;
	string str1;

	void Awake()
	{
		// Two fixed column header rows, chosen by SetTitle.
		str0 = "ランキング                     名前           レベル         戦功                   官職";
		str1 = "       官職                           戦功                                   毎日の俸禄";
	}

	public void Show(RankingListRes obj)
	{
		Lab_name_lv_pm_zg_title[0].text = PlayerData.RoleData.r_name;
		Lab_name_lv_pm_zg_title[1].text = "LV" + PlayerData.RoleData.level;
		// A myRank of -1 is shown as localized text wrapped in the special marks instead of a
		// number.
		if(obj.myRank == -1)
		{
			Lab_name_lv_pm_zg_title[2].text = ZhcnFlag.SpecialMarkBegin 
							+ LocalizationManager.Instance.GATData.Get("RkTop0.cs_8") 
							+ ZhcnFlag.SpecialMarkEnd;
		}else
		Lab_name_lv_pm_zg_title[2].text = obj.myRank.ToString();
		Lab_name_lv_pm_zg_title[3].text = obj.tokens.ToString();

		// The config entry is looked up from the token count. If none is found, the sprite and
		// RankDw keep their previous state.
		RankConfigItem tmp = PlayerData.GetRankConfigItem(obj.tokens);
		if(tmp != null)
		{
			// The sprite name adds 200 to the numeric ID, e.g. ID "3" gives AllRankingList2_203. A
			// non-numeric ID makes int.Parse throw.
			Spr_guanzhi.spriteName = "AllRankingList2_" + (200 + int.Parse(tmp.ID));
			Spr_guanzhi.MakePixelPerfect();
			RankDw.Show(obj.tokens);
		}
	}

	public void OnEnable()
	{
		spr_ph_fl[0].spriteName = "AllRankingList2_102";
		spr_ph_fl[1].spriteName = "AllRankingList2_105";
		spr_ph_fl[0].MakePixelPerfect();
		spr_ph_fl[1].MakePixelPerfect();
		// Each enable resets the two sprites and returns the header to the first row.
		SetTitle(0);
	}

	public void SetTitle(int num)
	{
		// 0 picks str0, and any other value picks str1.
		if(num == 0)
		{
			Lab_name_lv_pm_zg_title[4].text = str0;
		}else
		{
			Lab_name_lv_pm_zg_title[4].text = str1;
		}
	}
}
