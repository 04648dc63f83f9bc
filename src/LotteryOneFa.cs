/*
 * Shows the result of a single lottery draw and applies it to PlayerData. Show displays the
 * guaranteed reward when rwd_must has a prop config, and spawns a copy of the effect object that
 * OnDisable destroys. It merges every drawn item into the bag but displays only the first one. It
 * then scans the rewards: a general reward hands off to LotteryPanel.ShowGetHeroPanel and hides
 * this object. The isMingjiang flag chooses the price shown, and in that mode the special ratio
 * kept on RedPointManager.Lottery_res is updated and passed to the panel.
 */
using UnityEngine;
using GameData;
using SerData;

public class LotteryOneFa : MonoBehaviour
{
	public GameObject M_texiao;
	/// <summary>
	/// The spawned copy of M_texiao for the current showing; OnDisable destroys it.
	/// </summary>
	private GameObject M_texiao2;
	
	public LotteryPanel Lp;
	
	public UILabel Lab_Des;
	public UILabel Lab_count;
	public UISprite Spr_icon;
	public UISprite Spr_frame;
	public GameObject[] Spr_gold_gold2;
	public UILabel Lab_jiage;
    public UISprite Spr_must;
    public UISprite Spr_frame2;
    public UILabel Lab_mustName;
    public UILabel Lab_mustCount;
	public void Show(LotteryRes lRes, bool isMingjiang = false)
	{
        if (lRes.rwd_must != null)
        {
            int mustid = lRes.rwd_must.item_id;
            PropConfigItem pci = ConfigManager.GetConfig<PropConfigItem>(mustid);
            if (pci != null)
            {
                Spr_must.spriteName = pci.Icon;
                Spr_frame2.spriteName = "frame" + pci.Grade;
                Lab_mustName.text = pci.Name;
                Lab_mustCount.text = lRes.rwd_must.count + "";
            }
        }
		GameObject go = UnityEngine.Object.Instantiate(M_texiao) as GameObject;
		go.transform.parent = transform;
		go.SetActive(true);
		M_texiao2 = go.gameObject;
		go.transform.localPosition = new Vector3(-12, -35, 0);
		string countAll = string.Empty;
		string name = "";
		if (lRes.items != null)
		{
            name = "";
			int z = 0;
			foreach (SerBagPropData vv in lRes.items)
			{
				BagPropData tempBagPropData = PlayerData.GetPropByIndex(vv.b_index);
				if (tempBagPropData != null)
				{
					PlayerData.PropCountChangeTo(tempBagPropData, vv.item_count);
				}
				else
				{
					PlayerData.AddProp(new SerData.SerBagPropData[1] { vv });
				}
                // Only the first item sets the name, icon and frame; later items still update the
                // bag.
                if (z < 1)
                {
                    PropConfigItem pci = ConfigManager.GetConfig<PropConfigItem>(vv.item_id);
                    name = pci.Name;
                    // These three ids use the id itself as the sprite name; every other id uses
                    // the config icon.
                    if (vv.item_id == "5500060" || vv.item_id == "5500061" || vv.item_id == "5500062")
                    {
                        Spr_icon.spriteName = vv.item_id;
                    }
                    else
                    {
                        Spr_icon.spriteName = pci.Icon;
                    }
                    // Config ids starting with "4200" get the piece frame; ID needs at least four
                    // characters for Substring.
                    if (pci.ID.Substring(0, 4) == "4200")
                    {
                        Spr_frame.spriteName = "framepis";
                    }
                    else
                    {
                        Spr_frame.spriteName = "frame" + pci.Grade;
                    }
                }
				z++;
			}
			int i = 0;
			// Only the first count is kept. countAll stays empty when items is null or itemCounts
			// is empty, and the piece count passed below is then 0.
			foreach (int countt in lRes.itemCounts)
			{
				if (i < 1)
				{
					Lab_count.text = countt.ToString();
					countAll = countt.ToString();
				}
				i++;
			}
			Lab_Des.text =string.Format( LocalizationManager.GetCommonWord("GeiHeroPiece"),name, countAll);
		}
		if (isMingjiang)
		{
			RedPointManager mgr = AppRoot.GetInstance<RedPointManager>();
			foreach (Reward theReward in lRes.rewards)
			{
				if (theReward.is_general == 1)
				{
					SerRedHeroData nn = null;
					if (lRes.generals != null)
					{
						// When several generals share the id, the last one found is used.
						foreach (SerRedHeroData hero in lRes.generals)
						{
							if (hero.general_id == theReward.item_id)
							{
                                nn = hero;
							}
						}
					}
					// A matching general is shown as a new hero and counted toward the
					// achievement; no match is shown as pieces, with the piece frame and countAll
					// as the count.
					if (nn != null)
					{
						Lp.ShowGetHeroPanel(theReward.item_id, nn, false, 0);
                        base.gameObject.SetActive(false);
                        // 名将成就
                        PlayerData.UpdateAchievement(1);
					}
					else
					{
                        Spr_frame.spriteName = "framepis";
						Lp.ShowGetHeroPanel(theReward.item_id, null, true, string.IsNullOrEmpty(countAll) ? 0 : int.Parse(countAll));
						base.gameObject.SetActive(false);
					}
                    if (mgr.Lottery_res != null)
					{
						// A general resets the ratio to 0. Each non-general reward adds 300, and
						// the panel gets the ratio divided by 300, so two such rewards from 0 give
						// 600 and show 2.
						mgr.Lottery_res.specialRatio = 0;
					}
					Lp.SetSpecialRatio(0);

				}
				else
				{
                    if (mgr.Lottery_res != null)
					{
						mgr.Lottery_res.specialRatio += 300;
						Lp.SetSpecialRatio(mgr.Lottery_res.specialRatio / 300);
					}
				}
			}
			// This mode shows the second currency icon with price 280; the other mode shows the
			// first icon with 10000.
			Spr_gold_gold2[0].SetActive(false);
			Spr_gold_gold2[1].SetActive(true);
			Lab_jiage.text = "280";
		}
		else
		{
			// Same general handling as above, except the special ratio is not touched.
			foreach (Reward theReward in lRes.rewards)
			{
				if (theReward.is_general == 1)
				{
					SerRedHeroData nn = null;
					if (lRes.generals != null)
					{
						foreach (SerRedHeroData hero in lRes.generals)
						{
							if (hero.general_id == theReward.item_id)
							{
								nn = hero;
							}
						}
					}
					if (nn != null)
					{
                        Lp.ShowGetHeroPanel(theReward.item_id, nn, false, 0);
						base.gameObject.SetActive(false);
                        // 名将成就
                        PlayerData.UpdateAchievement(1);
					}
					else
					{
                        Spr_frame.spriteName = "framepis";
						Lp.ShowGetHeroPanel(theReward.item_id, null, true, string.IsNullOrEmpty(countAll) ? 0 : int.Parse(countAll));
						base.gameObject.SetActive(false);
					}

				}
			}
			Spr_gold_gold2[0].SetActive(true);
			Spr_gold_gold2[1].SetActive(false);
			Lab_jiage.text = "10000";
		}
	}

	void OnDisable()
	{
        if (M_texiao2 != null)
        {
            DestroyObject(M_texiao2.gameObject);
        }
	}
}
