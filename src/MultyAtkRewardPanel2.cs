/*
 * Shows a sweep result above an AcessTipsPanel and lets the player sweep again from it. Show fills
 * the labels and starts the item pop-in, the hero experience bar and the collider re-enable as
 * three parallel coroutines. ReAttClick and DoSweep either hand back to a MapPassUI held in mpUI,
 * or fetch Pcc from the parent and sweep through it, asking for confirmation when no tickets are
 * left. OnSaodangClick checks energy and stage and posts the battle; OnBattleRewardRes charges a
 * ticket or 2 ingots, applies the rewards and calls Show with no MapPassUI.
 */
using System;
using UnityEngine;
using System.Collections;
using SerData;
using System.Collections.Generic;
using System.Linq;
using GameData;
using LinKingLib;

public class MultyAtkRewardPanel2 : PopUIPanel
{
	#region UI控件
	public AcessTipsPanel Pcc; //争霸
	public UILabel LbGold;
	public UILabel LbExp;
	public UILabel LbWine;
	public UILabel LbLv;
	public UILabel LbSweepCount;
	public UISlider SilderBar;
	public UIGrid Grid;
	public List<PropUIData> Props;
	public List<BattleRewardHeroControl> Heros;
	public BattleRewardHeroControl Player;
	public MapPassUI mpUI;
	public BoxCollider coll;
	#endregion
	/// <summary>
	/// Button that last triggered OnSaodangClick; OpenBox re-enables its collider.
	/// </summary>
	private GameObject m_lastSender = null;

	/// <summary>
	/// The coroutines are started without yielding, so they run side by side and CollActive's 1
	/// second wait counts from this call.
	/// </summary>
	public void Show(BattleRewardRes res, RewardOldData olddata, int addexp, MapPassUI mUI)
	{
		LbGold.text = res.gold.ToString();
		LbWine.text = res.food.ToString();
		LbExp.text = addexp.ToString();
		mpUI = mUI;
		StartCoroutine(ShowItemsGet(res.items, res.itemsCount));
		StartCoroutine(ShowHeroChange(olddata.OldHeros, res.generals, addexp));
		StartCoroutine(CollActive());
		LbSweepCount.text = GetVipSweepCount().ToString();
	}
	/// <summary>
	/// 获得玩家扫荡券信息
	/// </summary>
	int GetVipSweepCount()
	{
		int VipSweepCount = PlayerData.GetCountByCfgID("5600099");
		return VipSweepCount;
	}
	/// <summary>
	/// Fill is exp over the Exp of the level + 1 config, plus 1 on a level change. Example: old 50
	/// of 200 is 0.25; a new level with 20 of 100 gives 1.2, which SlideChange shows as a full bar
	/// followed by 0.2.
	/// </summary>
	IEnumerator ShowHeroChange(List<RedHeroBattleData> oldHeros, List<SerRedHeroData> generals, int addexp)
	{
		// 赋给第一个武将
		int index = oldHeros.TakeWhile(data => data.GeneralID != 4999000).Count();
		RedHeroBattleData oldhero;
		if (oldHeros.Count > 0)
			oldhero = oldHeros[index];
		else
			oldhero = new RedHeroBattleData(new SerRedHeroData());

		if (generals.Count > 0)
		{
			SerRedHeroData newhero = generals[index];
			LevelConfigItem oldlvdata = ConfigManager.GetConfig<LevelConfigItem>(oldhero.Level + 1);
			float st = (float)oldhero.Exp / oldlvdata.Exp;

			//显示此武将的新等级
			LbLv.text = "Lv. " + newhero.level;
			float ed;
			if (oldhero.Level != newhero.level)
			{
				LevelConfigItem newlvdata = ConfigManager.GetConfig<LevelConfigItem>(newhero.level + 1);
				ed = (float)newhero.exp / newlvdata.Exp + 1;
			}
			else
			{
				ed = (float)newhero.exp / oldlvdata.Exp;
			}
			//进度条动画
			iTween.ValueTo(SilderBar.gameObject, iTween.Hash("from", st, "to", ed, "time", 0.6f, "onupdate", "SlideChange", "onupdatetarget", gameObject));
		}
		yield return 1;
	}

	/// <summary>
	/// Values of 1 or more lose 1 once, so the bar wraps after a level-up.
	/// </summary>
	void SlideChange(float value)
	{
		if (value >= 1)
		{
			value--;
		}
		SilderBar.sliderValue = value;
	}

	/// <summary>
	/// Closing also destroys any MapPassUI that was handed to Show.
	/// </summary>
	protected override void OnClose()
	{
		if (mpUI != null)
		{
			GameObject.Destroy(mpUI.gameObject);
		}
		base.OnClose();
	}

	// 爬塔界面的"重爬"按钮
	void ReAttClick()
	{
		// With no tickets, Pcc is taken from the parent, its confirm dialog is shown and this
		// panel hides; both dialog buttons call CheckSweep or Cancel on Pcc. With mpUI, the map
		// screen sweeps instead and this panel closes.
		if (mpUI == null)
		{
            if (GetVipSweepCount() == 0)
            {
                Pcc = transform.parent.GetComponent<AcessTipsPanel>();
                Pcc.Confirm_sweep.SetActive(true);
                gameObject.SetActive(false);
                UIButtonMessage yb = Pcc.Confirm_sweep.transform.FindChild("yesbtn").GetComponent<UIButtonMessage>();
                yb.target = Pcc.gameObject;
                yb.functionName = "CheckSweep";
                UIButtonMessage nb = Pcc.Confirm_sweep.transform.FindChild("nobtn").GetComponent<UIButtonMessage>();
                nb.target = Pcc.gameObject;
                nb.functionName = "Cancel";
            }
            else
            {
                DoSweep();
            }
        }
		else
		{
			mpUI.gameObject.SetActive(true);
			mpUI.OnSaodangClick();
			Close();
		}
		// Runs after either branch: a WingPanel named wingui whose selected panel is "2" is reset
		// with MiddleWingMixUpShowDefoult(true).
		GameObject wingObj = GameObject.Find("wingui");
		WingPanel saodang = wingObj != null ? wingObj.GetComponent<WingPanel>() : null;
		if (saodang != null && saodang.m_curSelectPanel == "2") 
		{
			saodang.MiddleWingMixUpShowDefoult(true);		
		}
	}

	// 执行扫荡
	void DoSweep()
	{
		// Checks the ticket count again. With none, the same confirm dialog as in ReAttClick is
		// shown. Otherwise Pcc from the parent starts the sweep and the wingui WingPanel, if
		// found, runs SaoDaoAfterShowPanelInfo.
		if (GetVipSweepCount() == 0)
		{
			Pcc = transform.parent.GetComponent<AcessTipsPanel>();
			Pcc.Confirm_sweep.SetActive(true);
			gameObject.SetActive(false);
			UIButtonMessage yb = Pcc.Confirm_sweep.transform.FindChild("yesbtn").GetComponent<UIButtonMessage>();
			yb.target = Pcc.gameObject;
			yb.functionName = "CheckSweep";
			UIButtonMessage nb = Pcc.Confirm_sweep.transform.FindChild("nobtn").GetComponent<UIButtonMessage>();
			nb.target = Pcc.gameObject;
			nb.functionName = "Cancel";

		}
		else
		{
			Pcc = transform.parent.GetComponent<AcessTipsPanel>();
			Pcc.OnSaodangClick();
			GameObject wingO = GameObject.Find("wingui");
			if (wingO != null)
			{
				wingO.GetComponent<WingPanel>().SaoDaoAfterShowPanelInfo();
			}
			gameObject.SetActive(false);
		}
	}
	void OpenBox()
	{
		if (m_lastSender != null)
        {
            m_lastSender.GetComponent<BoxCollider>().enabled = true;
        }
	}
	/// <summary>
	/// 扫荡奖励处理
	/// </summary>
	public void OnSaodangClick(GameObject sender)
	{		
		// Disabling the sender's collider blocks repeated taps for 0.5 seconds until OpenBox runs.
		m_lastSender = sender;
        BoxCollider box = sender.GetComponent<BoxCollider>();
        if (box != null)
        {
			box.enabled = false;
			Invoke("OpenBox", 0.5f);
        }

		// Energy cost comes from the stage config for Pcc.NowSaodangId; too little energy shows a
		// dialog and stops the sweep.
		MapHardConfigItem hardItem = ConfigManager.GetConfig<MapHardConfigItem>(Pcc.NowSaodangId);

		// 先判断玩家的体力值
		if (hardItem.Energy > PlayerData.RoleData.energy)
		{
			AppRoot.GetInstance<GameUIManager>().ShowConfirm(string.Empty + LocalizationManager.Instance.GATData.Get("MultyAtkRewardPanel2.cs_1")+" " + LocalizationManager.Instance.GATData.Get("MultyAtkRewardPanel2.cs_2"), OnYesBtnClick, null);
			return;
		}

		GetHeroPiece man = Pcc.Now_gb.transform.GetComponent<GetHeroPiece>();
		// The stage ID is read from the GetHeroPiece on Pcc.Now_gb, and only IDs up to the stored
		// current level are swept.
		if (man.Gid <= LocalStoreData.SLevel.CurLevel)
		{
			// 根据ID的规则转换成关卡id
			int gid = man.Gid;
			// Example: 20136 gives nandu 3 (fourth digit), and "2013" becomes "201" + "1", so cid
			// is 20116.
			int nandu = Convert.ToInt32(gid.ToString()[3].ToString());
			string word = gid.ToString();
			string placeholder = word.Substring(0, 4);
			word = word.Replace(placeholder, word.Substring(0, 3) + 1);
			gid = Convert.ToInt32(word);
			StartCoroutine(AttackLevelRequire(gid, nandu));
		}
	}

	IEnumerator AttackLevelRequire(int cid, int nandu)
	{
		NetworkManager net = AppRoot.GetInstance<NetworkManager>();

		// Reported as result 1 with the single hero 4999000; the reply is handled by
		// OnBattleRewardRes.
		BattleConsume con = new BattleConsume() { result = 1, heros = new List<int>() { 4999000 } };
		yield return StartCoroutine(net.SweepBattlePost(cid, nandu, con, OnBattleRewardRes));
	}

	void OnYesBtnClick()
	{
	}

	#region 扫荡相关

	/// <summary>
	/// 扫荡战斗返回结果处理
	/// </summary>
	void OnBattleRewardRes(BattleRewardRes obj)
	{
		// 计算系统给的已有券数+玩家支付的钻石数
		#region 扣除道具、钻石
		if (obj.sweep_b_index == -1) {
			// -1 means no ticket was used: 2 ingots are charged and the message shows 0 left.
			PlayerData.Cost(new PlayerCost() { Ingot = 2 });
			var s = string.Format(LocalizationManager.GetCommonWord("SweepSuccess"), 0);
			AppRoot.GetInstance<GameUIManager>().ShowWord(s);
		}
		else {
			// Read before deleting one ticket, so count - 1 is the number left.
			int count = PlayerData.GetCountByBindex(obj.sweep_b_index);
			var s = string.Format(LocalizationManager.GetCommonWord("SweepSuccess"), count - 1);
			AppRoot.GetInstance<GameUIManager>().ShowWord(s);
			PlayerData.DelPropByBindex(obj.sweep_b_index, 1);
		}

		CacheData cacheData = AppRoot.GetInstance<CacheData>();
		cacheData.Num_add(NumType.Sweep, 1);
		#endregion

		// 处理扫荡奖励
		MapHardConfigItem hardItem = ConfigManager.GetConfig<MapHardConfigItem>(Pcc.NowSaodangId);
		BattleManager bm = AppRoot.GetInstance<BattleManager>();
		RewardOldData olddata = bm.DealResultValueInPVE(obj, true, hardItem.Energy, true);
		// The experience label shows hardItem.Exp from the stage config, not obj.exp from the
		// reply.
		Show(obj, olddata, hardItem.Exp, null);

		//最后扣除金币
		PlayerData.Cost(new PlayerCost { Gold = obj.gold });
		PlayerData.Exp += obj.exp;

		// 显示获得物品
		if (obj.items != null)
			PlayerData.AddProp(obj.items.ToArray());

		// 玩家升级
		if (obj.roleUpgradeAwards != null)
		{
			GameUIManager gm = AppRoot.GetInstance<GameUIManager>();
			gm.ShowLevelUpUI(
				PlayerData.RoleData,
				obj.roleUpgradeAwards,
				null,
				true);
		}
		++PlayerData.SweepCount;
	}
	#endregion

	IEnumerator CollActive()
	{
		// The collider comes back one second after Show starts this coroutine, and its first
		// UISprite loses its grey.
		yield return new WaitForSeconds(1);
		if (coll != null)
		{
			coll.enabled = true;
			UISprite sp = coll.transform.GetComponentInChildren<UISprite>();
			sp.Greyed = false;
		}
	}

	/// <summary>
	/// 爬塔返回按钮侦听
	/// </summary>
	public void OnClickReturn()
	{
		// Reopens Pcc with its DesShow object, calls Show2 on it, and hides this panel.
		Pcc.DesShow.SetActive(true);
		Pcc.gameObject.SetActive(true);
		Pcc.Show2();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Slots are matched to items by index, null items are skipped, and each icon shows its count
	/// with a multiple of 1.
	/// </summary>
	IEnumerator ShowItemsGet(List<SerBagPropData> items, List<int> itemsCount)
	{
		if (items != null)
		{
			for (int i = 0, len = items.Count; i < len; i++)
			{
				SerBagPropData data = items[i];
				if (data == null)
				{
					continue;
				}
				int ct = itemsCount[i];
				GameObject tmp = Props[i].transform.parent.gameObject;
				tmp.SetActive(true);
				tmp.transform.localScale = Vector3.zero;
				TweenScale.Begin(tmp, 0.1f, Vector3.one);
				PropGridHelp.ShowIcon(Props[i], new BagPropData(data), ct, 1);
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
}
