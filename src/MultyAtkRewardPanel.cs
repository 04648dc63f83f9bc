/*
 * Shows the result of a sweep battle and lets the player sweep again from the same panel. It fills
 * the gold, food and experience labels, pops in the item icons, animates one hero's experience bar
 * and shows the ticket count. Re-sweep taps either go back to a MapPassUI held in mpUI, or check
 * tickets, ingots, energy and stage and then post a sweep battle. OnBattleRewardRes charges a
 * ticket or 2 ingots, applies the rewards and calls Show again with no MapPassUI. m_lastSender
 * links OnSaodangClick to OpenBox so that repeated taps are blocked for a moment.
 */
using System;
using UnityEngine;
using System.Collections;
using SerData;
using System.Collections.Generic;
using System.Linq;
using GameData;
using LinKingLib;
public class MultyAtkRewardPanel : PopUIPanel
{
	#region UI控件
	public VIPIcon M_VIPIcon;
	public PropChildCompound Pcc; //战斗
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
	/// Button that last triggered OnSaodangClick; OpenBox turns its collider back on after the 0.5
	/// second lock.
	/// </summary>
	private GameObject m_lastSender = null;

	/// <summary>
	/// Text labels are filled at once and the animated parts are handed to WaitShow. A null mUI
	/// means sweeps are driven through Pcc, and ReAttClick and OnClose branch on that.
	/// </summary>
	public void Show(BattleRewardRes res, RewardOldData olddata, int addexp, MapPassUI mUI)
	{
		// The VIP badge is turned on only when the player's VIP config gives a positive experience
		// bonus; nothing here turns it off.
		if (M_VIPIcon != null)
		{
			var Cfg = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
			if (Cfg != null && Cfg.Per_addExp > 0)
			{
				M_VIPIcon.gameObject.SetActive(true);
				M_VIPIcon.Show(PlayerData.VipLevel, Cfg.Per_addExp);
			}
		}
		LbGold.text = res.gold.ToString();
		LbWine.text = res.food.ToString();
		LbExp.text = addexp.ToString();

		mpUI = mUI;
		StartCoroutine(WaitShow(res, olddata, addexp));
	}

	IEnumerator WaitShow(BattleRewardRes res, RewardOldData olddata, int addexp)
	{
		// Position of the first old hero whose GeneralID is 4999000; the same position picks the
		// matching entry in res.generals.
		int index = olddata.OldHeros.TakeWhile(data => data.GeneralID != 4999000).Count();
		if (res.generals.Count > 0)
		{
			SerRedHeroData newhero = res.generals[index];
			LbLv.text = "Lv. " + newhero.level;
		}
		LbSweepCount.text = GetVipSweepCount().ToString();
		// Each step is awaited, so the items pop in one by one first, then the experience bar
		// runs, and only after that is the collider re-enabled.
		yield return StartCoroutine(ShowItemsGet(res.items, res.itemsCount, res.multiple));
		yield return StartCoroutine(ShowHeroChange(olddata.OldHeros, res.generals, addexp));
		yield return StartCoroutine(CollActive());
	}

	/// <summary>
	/// 获取玩家当前扫荡券的总数
	/// </summary>
	int GetVipSweepCount()
	{
		int VipSweepCount = PlayerData.GetCountByCfgID("5600099");
		return VipSweepCount;
	}

	/// <summary>
	/// Fill is exp divided by the Exp of the LevelConfigItem for level + 1, taken for the hero at
	/// the 4999000 position in both lists.
	/// </summary>
	IEnumerator ShowHeroChange(List<RedHeroBattleData> oldHeros, List<SerRedHeroData> generals, int addexp)
	{
		// 赋给第一个武将
		int index = oldHeros.TakeWhile(data => data.GeneralID != 4999000).Count();
		// With no old heroes, a blank hero built from an empty SerRedHeroData is the starting
		// point.
		RedHeroBattleData oldhero = oldHeros.Count > 0 ? oldHeros[index] : new RedHeroBattleData(new SerRedHeroData());
		if (generals.Count > 0)
		{
			SerRedHeroData newhero = generals[index];
			LevelConfigItem oldlvdata = ConfigManager.GetConfig<LevelConfigItem>(oldhero.Level + 1);
			// Example: old Exp 80 with a next-level requirement of 100 gives st = 0.8.
			float st = (float)oldhero.Exp / oldlvdata.Exp;

			//显示此武将的新等级
			LbLv.text = "Lv. " + newhero.level;
			float ed;
			// On a level change, 1 is added so the tween passes 1 and SlideChange wraps the bar.
			// Old 0.8 to new exp 30 of 100 gives ed = 1.3: the bar fills, restarts at 0 and stops
			// at 0.3.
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
	/// iTween update callback; values of 1 or more lose 1 once, so 1.3 shows as 0.3.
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
	/// The background mask is hidden only when a MapPassUI was given. When Pcc is set, the parent's
	/// left and right children are shown again and this panel is deactivated before the base close
	/// runs.
	/// </summary>
	protected override void OnClose()
	{
		if (mpUI != null)
		{
			Gui.HideBgMask();
		}
		if (Pcc != null)
		{
			Transform mt = transform.parent;
			mt.FindChild("left").gameObject.SetActive(true);
			mt.FindChild("right").gameObject.SetActive(true);
			gameObject.SetActive(false);
		}
		base.OnClose();
	}
	/// <summary>
	/// Destroy takes effect only at the end of the frame, so OnClose still sees mpUI as non-null
	/// and hides the mask.
	/// </summary>
	public void OnCloseBtnClick2(GameObject sender)
	{
		if (mpUI != null)
		{
			GameObject.Destroy(mpUI.gameObject);
		}
		OnClose();
	}
	// 爬塔界面的"重爬"按钮
	void ReAttClick()
	{
		// Without mpUI the sweep runs from here. With no tickets, a confirm dialog opens: its yes
		// button calls CheckSweep on this panel and its no button calls Cancel on Pcc.Evp.
		// Otherwise DoSweep starts at once. With mpUI, the map screen is reactivated and asked to
		// sweep, and this panel closes.
		if (mpUI == null)
		{
			if (GetVipSweepCount() == 0)
			{
				Pcc.Evp.Confirm_sweep.SetActive(true);
				UIButtonMessage yb = Pcc.Evp.Confirm_sweep.transform.FindChild("yesbtn").GetComponent<UIButtonMessage>();
				yb.target = gameObject;
				yb.functionName = "CheckSweep";
				UIButtonMessage nb = Pcc.Evp.Confirm_sweep.transform.FindChild("nobtn").GetComponent<UIButtonMessage>();
				nb.target = Pcc.Evp.gameObject;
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
	}

	void Cancel()
	{
		Pcc.Evp.Confirm_sweep.SetActive(false);
	}

	void CheckSweep()
	{
		// Paying instead of a ticket needs at least 2 ingots, the amount OnBattleRewardRes deducts
		// when the server reports sweep_b_index -1.
		if (PlayerData.Ingot >= 2)
		{
			DoSweep();
		}
		else
		{
			AppRoot.GetInstance<GameUIManager>().ShowBuyGold2();
		}
	}

	// 执行扫荡
	void DoSweep()
	{
		// Restores the parent's left child and Pcc, lets Pcc.OnSaodangClick start the sweep, then
		// hides this panel.
		if (transform.parent.FindChild("left").gameObject != null)
		{
			transform.parent.FindChild("left").gameObject.SetActive(true);
		}
		Pcc.gameObject.SetActive(true);
		Pcc.OnSaodangClick();
		gameObject.SetActive(false);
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
		// Disabling the sender's collider blocks repeated taps until OpenBox re-enables it 0.5
		// seconds later.
		m_lastSender = sender;
        BoxCollider box = sender.GetComponent<BoxCollider>();
        if (box != null)
        {
			box.enabled = false;
			Invoke("OpenBox", 0.5f);
        }


		// Energy cost comes from the stage config for Pcc.Now_saodangId. Too little energy shows a
		// confirm dialog whose yes handler does nothing, and the sweep stops.
		MapHardConfigItem hardItem = ConfigManager.GetConfig<MapHardConfigItem>(Pcc.Now_saodangId);

		// 先判断玩家的体力值
		if (hardItem.Energy > PlayerData.RoleData.energy)
		{
			AppRoot.GetInstance<GameUIManager>().ShowConfirm(string.Empty + LocalizationManager.Instance.GATData.Get("MultyAtkRewardPanel.cs_5")  + " "  + LocalizationManager.Instance.GATData.Get("MultyAtkRewardPanel.cs_6") + "！", OnYesBtnClick, null);
			return;
		}
		AccessNode man = Pcc.Now_gb.transform.parent.GetComponent<AccessNode>();
		// Only stages whose ID is not above the locally stored current level are swept; other taps
		// do nothing further.
		if (man.M_guankaId <= LocalStoreData.SLevel.CurLevel)
		{
			// 根据ID的规则转换成关卡id
			int gid = man.M_guankaId;
			// The fourth digit becomes nandu. The first four digits are replaced by the first
			// three followed by the character 1 (string joining, not addition). Example: 12345
			// gives nandu 4 and cid 12315.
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

		// The battle is reported as result 1 with the single hero ID 4999000; the reply goes to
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
		if (obj.sweep_b_index == -1)
		{
			// sweep_b_index -1 means no ticket was used, so 2 ingots are charged and the message
			// shows 0 left.
			PlayerData.Cost(new PlayerCost() { Ingot = 2 });
			var s = string.Format(LocalizationManager.GetCommonWord("SweepSuccess"), 0);
			AppRoot.GetInstance<GameUIManager>().ShowWord(s);
		}
		else
		{
			// The count is read before one ticket is deleted, so count - 1 is what remains after
			// this sweep.
			int count = PlayerData.GetCountByBindex(obj.sweep_b_index);
			var s = string.Format(LocalizationManager.GetCommonWord("SweepSuccess"), count - 1);
			AppRoot.GetInstance<GameUIManager>().ShowWord(s);
			PlayerData.DelPropByBindex(obj.sweep_b_index, 1);
		}

		CacheData cacheData = AppRoot.GetInstance<CacheData>();
		cacheData.Num_add(NumType.Sweep, 1);
		#endregion

		// 处理扫荡奖励
		MapHardConfigItem hardItem = ConfigManager.GetConfig<MapHardConfigItem>(Pcc.Now_saodangId);
		BattleManager bm = AppRoot.GetInstance<BattleManager>();
		// The old hero list in olddata is what ShowHeroChange animates from.
		RewardOldData olddata = bm.DealResultValueInPVE(obj, true, hardItem.Energy, true);
		// Passing null for mUI keeps the panel in sweep-through-Pcc mode for the next ReAttClick.
		Show(obj, olddata, obj.exp, null);

		//最后扣除金币
		PlayerData.Cost(new PlayerCost() { Gold = obj.gold });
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

	/// <summary>
	/// After half a second, the collider is turned back on and the grey is cleared from the first
	/// UISprite on it or its children.
	/// </summary>
	IEnumerator CollActive()
	{
		yield return new WaitForSeconds(0.5f);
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
		Pcc.M_parentLeft.SetActive(true);
		Pcc.gameObject.SetActive(true);
		Pcc.Show2();
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Each non-null item fills the Props slot with the same index, so items, itemsCount and Props
	/// are read in step, and null entries leave their slot untouched. Each slot scales from 0 to 1
	/// over 0.1 seconds, and the next one starts 0.1 seconds later.
	/// </summary>
	IEnumerator ShowItemsGet(List<SerBagPropData> items, List<int> itemsCount, int multiple)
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
				PropGridHelp.ShowIcon(Props[i], new BagPropData(data), ct, multiple);
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
}
