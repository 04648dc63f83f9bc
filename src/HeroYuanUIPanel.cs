/*
 * Builds the hero bonding screen: a row of bonded-hero slots, whose count and VIP locks come from
 * the VIP config, and a list of the heroes that can still be bonded. ShowInfo requests the bonding
 * data over the network when PlayerData.RoleYuanInfo holds none, caches the result there, then
 * fills the slots and calls ShowHeroYuan to fill the hero list. Both click handlers share a
 * frame-based throttle and the ischangepanel flag before asking GameUIManager to open the detail
 * panel. On close, the unbonded cells are hidden and the current bonding data is handed back to
 * HeroPanel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameData;

public class HeroYuanUIPanel : SUIMaskPanel {
    public GameObject YuanHeroPrefab;
    public GameObject MyYuanPrefab;
    public UIGrid MyYuanList;
    public UIGrid HeroYuanList;
    public UILabel CanYuanText;

    /// <summary>
    /// Bonded-hero slots, one per possible bonding count. They are created on the first ShowInfo
    /// and reused by later calls.
    /// </summary>
    public MyJieYuan[] AlreadyYuanHero;
    /// <summary>
    /// Pool of cells for the unbonded hero list. ShowHeroYuan grows it on demand, and
    /// ClearHeroUnYuanUI only hides its cells without destroying them.
    /// </summary>
    private List<GameObject> cellui = new List<GameObject>();
    private YuanInfoRes _yuaninfo;
    private bool IsCreat;
    private List<RedHeroData> herolist;
    /// <summary>
    /// Number of slots the player's VIP level unlocks. ShowInfo sets it, and ShowHeroYuan uses it
    /// as the bonding cap.
    /// </summary>
    int canjienum;
    /// <summary>
    /// Frame number of the last accepted click. Clicks within 10 frames of it are ignored.
    /// </summary>
    private int yuanrefreshdelta = 0;
    private bool ischangepanel = false;
    public void ShowInfo() {
        // Resetting the throttle lets the first click through once the frame count passes 10. The
        // request callback caches the data, so the next call skips the network.
        yuanrefreshdelta = 0;
        if (PlayerData.RoleYuanInfo == null) {
            NetworkManager network = AppRoot.GetInstance<NetworkManager>();
            StartCoroutine(network.GetYuanInfo(OnGetHeroYuanSuccess));
        } else {
            ShowInfo(PlayerData.RoleYuanInfo);
        }
    }
    /// <summary>
    /// 获取的结缘信息
    /// </summary>
    /// <param name="obj"></param>
    void OnGetHeroYuanSuccess(YuanInfoRes obj) {
        PlayerData.RoleYuanInfo = obj;
        ShowInfo(obj);
    }
    /// <summary>
    /// 显示武将结缘信息
    /// </summary>
    /// <param name="info"></param>
    public void ShowInfo(YuanInfoRes info) {
        _yuaninfo = info;

        // Maps each bonding count to the ID string of the first VIP config row with that count;
        // the ID is later parsed as the required VIP level. cancreatmaxnum ends as the largest
        // count: for rows with counts 1, 1, 2 and 3, only the first row for count 1 is kept and
        // three slots are built.
        Dictionary<int, string> vipdata = new Dictionary<int, string>();
        int cancreatmaxnum = 0;
        VipDataConfig vipdatafordb = ConfigManager.GetConfigs<VipDataConfig>();
        if (vipdatafordb != null) {
            foreach (VipDataConfigItem vitem in vipdatafordb.Datas) {
                if (!vipdata.ContainsKey(vitem.YuanfenCount)) {
                    if (cancreatmaxnum < vitem.YuanfenCount)
                        cancreatmaxnum = vitem.YuanfenCount;
                    vipdata.Add(vitem.YuanfenCount, vitem.ID);
                }
            }
        }
        int needviplev = 0;
        bool bool_hasreConnect = false;
        // Slots are instantiated only when none exist. A non-empty array means the panel was shown
        // before, so the existing slots are cleared and reused.
        if ((AlreadyYuanHero == null) || (AlreadyYuanHero.Length < 1)) {
            AlreadyYuanHero = new MyJieYuan[cancreatmaxnum];
        } else
            bool_hasreConnect = true;
        for (int i = 0; i < cancreatmaxnum; i++) {
            if (!bool_hasreConnect) {
                GameObject myyuan = GameObject.Instantiate(MyYuanPrefab) as GameObject;
                myyuan.transform.parent = MyYuanList.transform;
                myyuan.transform.localScale = Vector3.one;
                myyuan.transform.localPosition = new Vector3(0, 0, -1);
                myyuan.GetComponent<UIButtonMessage>().target = this.gameObject;
                myyuan.GetComponent<UIForwardEvents>().target = MyYuanList.transform.parent.gameObject;
                AlreadyYuanHero[i] = myyuan.GetComponent<MyJieYuan>();
            }
            AlreadyYuanHero[i].ClearYuanUI();
            AlreadyYuanHero[i].SetJieYuanIndex(i);
            // Slot i needs the VIP level stored for count i+1. With no such entry, needviplev
            // keeps the value from the previous slot, or 0 for the first slot.
            if (vipdata.ContainsKey(i + 1)) {
                int.TryParse(vipdata[i + 1], out needviplev);
            }
            // Locked slots get a mask and a VIP badge and lose their click target. Otherwise
            // canjienum becomes i+1, so it ends one past the index of the last unlocked slot.
            if (PlayerData.VipLevel < needviplev) {
                AlreadyYuanHero[i].SetMask();
                AlreadyYuanHero[i].SetVip(needviplev);
                AlreadyYuanHero[i].GetComponent<UIButtonMessage>().target = null;
            } else {
                canjienum = i + 1;
            }
        }

        // Bonded heroes fill the slots in dictionary order, and entries beyond the slot count are
        // dropped. With no data, an empty dictionary is stored so the count text and ShowHeroYuan
        // can still read loves.
        int index = 0;
        if (info != null && info.loves != null) {
            foreach (KeyValuePair<string, YuanInfo> pair in info.loves) {
                if (index >= AlreadyYuanHero.Length)
                    break;
                AlreadyYuanHero[index].Show(pair.Value);
                AlreadyYuanHero[index].Heroid = pair.Value.general_id;
                AlreadyYuanHero[index].GetComponent<UIButtonMessage>().target = this.gameObject;
                index++;
            }
        }else {
            _yuaninfo = new YuanInfoRes();
            _yuaninfo.loves = new Dictionary<string, YuanInfo>();
        }
        MyYuanList.Reposition();
        ShowHeroYuan();

        // Shows the bonded count over the unlocked count, for example 2/3.
        CanYuanText.text = "結縁済みの武将一覧" + _yuaninfo.loves.Count + "/" + canjienum;
    }

    /// <summary>
    /// 显示可结缘武将
    /// </summary>
    public void ShowHeroYuan() {
        // Copies the owned heroes and sorts them by level, highest first, with the player's own
        // hero pushed to the end. The loop below then skips the player's hero.
        herolist = new List<RedHeroData>();
        for (int i = 0; i < PlayerData.RedHeros.Length; i++) {
            herolist.Add(PlayerData.RedHeros[i]);
        }
        herolist.Sort(delegate(RedHeroData x1, RedHeroData x2) {
            if (x1.IsPlayer) return 1;
            if (x2.IsPlayer) return -1;
            int X1 = (int)x1.BattleData.Level;
            int X2 = (int)x2.BattleData.Level;

            return -X1.CompareTo(X2);
        });
        int index = 0;
        for (int i = 0; i < herolist.Count; i++) {
            // Heroes already in loves are skipped, so no hero appears in both lists.
            if (_yuaninfo.loves.ContainsKey(herolist[i].Data.GeneralID.ToString()) || herolist[i].IsPlayer) continue;
            // A pooled cell is reused when one is available. A new one is instantiated only when
            // the pool is shorter than the number of heroes shown.
            if (cellui.Count <= index) {
                GameObject obj = GameObject.Instantiate(YuanHeroPrefab) as GameObject;
                cellui.Add(obj);               
            }
            cellui[index].gameObject.SetActive(true);
            cellui[index].transform.parent = HeroYuanList.transform;
            cellui[index].transform.localScale = Vector3.one;
            cellui[index].transform.localPosition = new Vector3(0, 0, -1);
            cellui[index].GetComponent<RoleViewYuan>().Show(herolist[i].Data.GeneralID);
            // Heroid here holds the position in herolist, not a general ID, and OnJieYuanHeroClick
            // uses it to index herolist.
            cellui[index].GetComponent<RoleViewYuan>().Heroid = i;
            cellui[index].GetComponent<UIButtonMessage>().target = this.gameObject;
            cellui[index].GetComponent<UIForwardEvents>().target = HeroYuanList.transform.parent.gameObject;
            // Once the bonded count reaches canjienum, every cell is masked.
            if (_yuaninfo.loves.Count >= canjienum)
                cellui[index].GetComponent<RoleViewYuan>().SetMask();
            index++;
        }
        HeroYuanList.Reposition();
    }
    /// <summary>
    /// Moves each cell far away and deactivates it, so the grid ignores it until ShowHeroYuan
    /// reactivates it.
    /// </summary>
    private void ClearHeroUnYuanUI() {
        if (cellui!=null && cellui.Count>0) {
            for (int i = 0; i < cellui.Count; i++) {
                cellui[i].transform.localPosition = new Vector3(10000, 20000, 20000);
                cellui[i].gameObject.SetActive(false);
            }  
        }
    }
    public void OnMyYuanClick(GameObject sender) {
        // Ignores clicks within 10 frames of the last accepted one. For example, after a click at
        // frame 100, the next click is accepted from frame 111.
        if (Time.frameCount - yuanrefreshdelta <= 10) return;
        yuanrefreshdelta = Time.frameCount;
        if (sender.GetComponent<MyJieYuan>().IsEmpty) return;
        int heroid = sender.GetComponent<MyJieYuan>().Heroid;
        // ischangepanel is set here and cleared only in OnClose. The detail panel receives the
        // slot's bonding info and the owned hero found by its general ID.
        if (heroid > 0 || !ischangepanel) {
            ischangepanel = true;
            GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
            StartCoroutine(ui.OpenJieyuanUI(sender.GetComponent<MyJieYuan>()._info, PlayerData.GetRedHero(heroid), true));
        }
    }
    public void OnJieYuanHeroClick(GameObject sender) {
        if (Time.frameCount - yuanrefreshdelta <= 10) return;
        yuanrefreshdelta = Time.frameCount;
        int heroid = sender.GetComponent<RoleViewYuan>().Heroid;
        // Heroid indexes herolist as filled by the last ShowHeroYuan call.
        if (heroid >= 0 || !ischangepanel) {
            ischangepanel = true;
            GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
            StartCoroutine(ui.OpenJieyuanUI(sender.GetComponent<RoleViewYuan>()._info, herolist[heroid],false));
        }
    }
    protected override void OnClose() {
        ischangepanel = false;
        ClearHeroUnYuanUI();
        // Hands the possibly updated bonding data to the HeroPanel found in the scene before the
        // base close runs.
        Camera.FindObjectOfType<HeroPanel>().SetInfoAndRefresh(_yuaninfo);
        base.OnClose();
    }
}
