//******************************************
// 消耗确认面板
//******************************************

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameData;

public class CfmCostPanel : PopUIPanel 
{
	public UILabel LbGold;
	public UILabel Num;
	public UILabel Guanjie;
	public UILabel Forage;
	public GameObject Img;

	RankConfigItem m_curData;
	RankConfigItem m_nextData;
	int m_money;

	public void Show(PlayerCost cost)
	{
		transform.position=new Vector3(0,-10.24536f,0);
		StartCoroutine(ShowInfo(cost));
	}

	/// <summary>
	/// Waits for the PVP count request before filling the labels, and keeps the gold cost in
	/// m_money for the check in OnBtn.
	/// </summary>
	IEnumerator ShowInfo(PlayerCost cost)
	{
		var go = AppRoot.GetInstance<NetworkManager>();
		yield return StartCoroutine(go.GetPVPCountRequire ());

		Num.text = PlayerData.PVPCount.ToString();

		m_money = cost.Gold;
		LbGold.text = cost.Gold.ToString();

		var rc = ConfigManager.GetConfigs<RankConfig>();
		
		if(PlayerData.Honor>0)
			Forage.text = PlayerData.Honor.ToString();
		else
			Forage.text = "0";

		// Below 4000 honor, each config row the honor reaches sets the icon from 200 plus its ID,
		// so ID "5" gives AllRankingList2_205. The loop stops at the first reached row whose Num
		// is 0. At 4000 honor or more, a fixed icon is used instead.
		if(PlayerData.Honor<4000)
		{
			foreach(var rcdata in rc.Datas)
			{
				if(PlayerData.Honor>=rcdata.level)
				{
					m_nextData = rcdata;
					if(rcdata.Num != 0)
						{
							Img.GetComponent<UISprite>().spriteName = "AllRankingList2_" + (200+int.Parse(rcdata.ID));
							Img.GetComponent<UISprite>().MakePixelPerfect();
						}
						else
					{
						break;
					}
				}
				
				// Set for every row visited, whether or not the honor reaches it, so it ends at
				// the last row handled before the break or the end of the list.
				m_curData=rcdata;
			}
		}
		else
		{
			Img.GetComponent<UISprite>().spriteName = "AllRankingList2_225";
			Img.GetComponent<UISprite>().MakePixelPerfect();
		}
	}
	public void OnBtn(GameObject sender)
	{
		var bm = AppRoot.GetInstance<BattleManager>();	
		var gold = int.Parse(LbGold.text);

		// Searching needs both a remaining PVP count and enough gold for the cost shown, and each
		// missing condition shows its own message.
		if(PlayerData.PVPCount>0)
		{
				if(PlayerData.Gold >= m_money)
				{
					bm.SearchPvP();
				}
				else
				{
					GameUIManager.ShowTipWord(LocalizationManager.Instance.GATData.Get("CfmCostPanel.cs_0") + LocalizationManager.Instance.GATData.Get("CfmCostPanel.cs_0") + "?");
				}
		}
		else
		{
			var gm = AppRoot.GetInstance<GameUIManager>();
			gm.ShowWord(LocalizationManager.Instance.GATData.Get("CfmCostPanel.cs_1"), new UnityEngine.Vector3(0.0f, 140.0f, 0.0f), new UnityEngine.Vector3(0.0f, 200.0f, 0.0f), Color.red);
		}
	}

	public void Change()
	{
	}
	protected override void OnClose ()
	{
		if(GameManager.InTown)
		{
			ShowMainUI();
		}
		base.OnClose ();
	}
	/// <summary>
	/// Hides the panel by deactivating its object rather than through Close.
	/// </summary>
	public void OnColseClick(GameObject sender)
	{
		transform.gameObject.SetActive(false);
	}

	public void OnClickShuoming()
	{
		var gm = AppRoot.GetInstance<GameUIManager>();
		gm.ShowRank ("0");
	}
  
}
