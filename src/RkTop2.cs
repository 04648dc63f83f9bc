/*
 * Fills the player's row in the third panel in two modes that share the same labels. Show takes a
 * league response and shows ranking, level and vitality. Show2 takes an LB response and shows
 * ranking, jf and win_count. Each call rewrites the icon, header, captions, and the colours and
 * outlines of the two value labels, so switching modes fully restyles the panel.
 */
using UnityEngine;

public class RkTop2 : MonoBehaviour 
{
	public UISprite Spr_icon;

	public UILabel Lab_name;
	public UILabel Lab_pm;
	public UILabel Lab_hyd_cs;
	public UILabel Lab_lv_jf;

	public UILabel Lab_title2;
	public UILabel Lab_hyd_cs2;
	public UILabel Lab_lv_jf2;
	public UILabel[] Lab_name_pm_lv_hyd;

	/// <summary>
	/// Set only by Show. Show2 leaves the last league response in place.
	/// </summary>
	public RankingLeagueRes m_RankingLeagueRes;

	public void Show(RankingLeagueRes obj)
	{
		m_RankingLeagueRes = obj;
		Spr_icon.spriteName = "AllRankingList2_117"; 
		Lab_name.text = PlayerData.RoleData.r_name;
		// With no mine entry, all three value labels show localized text instead of numbers.
		if(obj.mine != null)
		{
			Lab_pm.text = obj.mine.ranking.ToString();
			// In this mode Lab_lv_jf holds the level and Lab_hyd_cs the vitality. Show2 reuses the
			// same labels for jf and win_count.
			Lab_lv_jf.text = obj.mine.level.ToString();
			Lab_hyd_cs.text = obj.mine.vitality.ToString();
		}else
		{
			Lab_pm.text = ZhcnFlag.SpecialMarkBegin 
							+ LocalizationManager.Instance.GATData.Get("RkTop2.cs_0") 
							+ ZhcnFlag.SpecialMarkEnd;
			Lab_lv_jf.text = ZhcnFlag.SpecialMarkBegin 
							+ LocalizationManager.Instance.GATData.Get("RkTop2.cs_1") 
							+ ZhcnFlag.SpecialMarkEnd;
			Lab_hyd_cs.text = ZhcnFlag.SpecialMarkBegin 
							+ LocalizationManager.Instance.GATData.Get("RkTop2.cs_2") 
							+ ZhcnFlag.SpecialMarkEnd;
		}

		// Column header for the league mode.
		Lab_title2.text = "ランキング          軍団名                   軍団レベル                   活躍度";
		Lab_hyd_cs2.text = ZhcnFlag.SpecialMarkBegin 
							+ LocalizationManager.Instance.GATData.Get("RkTop2.cs_7") 
							+ ZhcnFlag.SpecialMarkEnd + ":";
		Lab_lv_jf2.text = ZhcnFlag.SpecialMarkBegin 
							+ LocalizationManager.Instance.GATData.Get("RkTop2.cs_8") 
							+ ZhcnFlag.SpecialMarkEnd + ":";

		// The styles are set on every call because Show2 gives the same labels different colours.
		Lab_hyd_cs.color = new Color(0.1f,0.8f,1.0f);
		Lab_hyd_cs.EftOutline = true;
		Lab_hyd_cs.OutLineSize = 2;
		Lab_hyd_cs.OutLineColor = new Color(0.2f,0.036f,0.0f);

		Lab_lv_jf.color = new Color(1,1,1);
		Lab_lv_jf.EftOutline = true;
		Lab_lv_jf.OutLineSize = 2;
		Lab_lv_jf.OutLineColor = new Color(0.4f,0.22f,0.18f);
	}

	public void Show2(LBRankingRes obj)
	{
		Spr_icon.spriteName = "AllRankingList2_118"; 
		Lab_name.text = PlayerData.RoleData.r_name;
		// Same null handling as Show, but with its own localization keys.
		if(obj.self != null)
		{
			Lab_pm.text = obj.self.ranking.ToString();
			Lab_lv_jf.text = obj.self.jf.ToString();
			Lab_hyd_cs.text = obj.self.win_count.ToString();
		}else
		{
			Lab_pm.text = ZhcnFlag.SpecialMarkBegin 
							+ LocalizationManager.Instance.GATData.Get("RkTop2.cs_9") 
							+ ZhcnFlag.SpecialMarkEnd;
			Lab_lv_jf.text = ZhcnFlag.SpecialMarkBegin 
							+ LocalizationManager.Instance.GATData.Get("RkTop2.cs_10") 
							+ ZhcnFlag.SpecialMarkEnd;
			Lab_hyd_cs.text = ZhcnFlag.SpecialMarkBegin 
							+ LocalizationManager.Instance.GATData.Get("RkTop2.cs_11") 
							+ ZhcnFlag.SpecialMarkEnd;
		}

		// Column header for the LB mode.
		Lab_title2.text = "ランキング        軍団名                     勝利回数                     総点";
		Lab_hyd_cs2.text = ZhcnFlag.SpecialMarkBegin 
							+ LocalizationManager.Instance.GATData.Get("RkTop2.cs_16") 
							+ ZhcnFlag.SpecialMarkEnd + ":";
		Lab_lv_jf2.text = ZhcnFlag.SpecialMarkBegin 
							+ LocalizationManager.Instance.GATData.Get("RkTop2.cs_17") 
							+ ZhcnFlag.SpecialMarkEnd + ":";

		Lab_hyd_cs.color = new Color(1.0f,0.22f,0.0f);
		Lab_hyd_cs.EftOutline = true;
		Lab_hyd_cs.OutLineSize = 2;
		Lab_hyd_cs.OutLineColor = new Color(0.2f,0.036f,0.0f);

		// Unlike Show, the score label here is yellow and shares the count label's outline colour.
		Lab_lv_jf.color = new Color(1.0f,0.95f,0.0f);
		Lab_lv_jf.EftOutline = true;
		Lab_lv_jf.OutLineSize = 2;
		Lab_lv_jf.OutLineColor = new Color(0.2f,0.036f,0.0f);
	}
}
