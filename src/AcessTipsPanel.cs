/*
 * Shows how to get one item and lets the player sweep the stages that drop it. Show or Show2 runs
 * ShowData, which loads the access config into m_cfg and fills either the description table or up
 * to three stage rows. A sweep button then goes through OnClickSaodang, the confirm box or DoSweep
 * directly, and the Sweep coroutine. OnSweepRes settles the costs and rewards and opens
 * ShaoDangShow. Now_gb and NowSaodangId carry the chosen button and stage between these steps, so
 * a sweep needs Show to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using SerData;
using UnityEngine;

/// <summary>
/// Where to get an item (its AccessConfigItem): either a description (DesType 1) or up to three
/// stages that drop it (DesType 2), each with a sweep button named "1" to "3". A sweep uses a
/// sweep ticket (5600099) or, after the confirm (Confirm_sweep), 2 ingots; its result shows in
/// ShaoDangShow, the sweep result panel under this one, which can sweep again (OnSaodangClick)
/// or come back (Show2). The same rules as the hero piece screen (GetHeroPiece).
/// </summary>
public class AcessTipsPanel : SUIMaskPanel
{
    /// <summary>
    /// Counted with PlayerData.GetCountByCfgID; a count of zero sends the sweep through the ingot
    /// confirm instead.
    /// </summary>
    private const string SweepTicket = "5600099";

    public GameObject Confirm_sweep;
    public GameObject DesShow;
    public GameObject[] Tables;
    public GameObject[] ListShaodang;
    public GameObject[] BrtShaodang;
    public GameObject[] NoOpen;
    public UILabel PropName;
    public UILabel PropCount;
    public UILabel Des;
    public UILabel[] NameShodang;
    public UILabel[] NameMap;
    public UISprite PropIcon;
    public UISprite[] MapIcons;
    public MultyAtkRewardPanel2 ShaoDangShow;

    /// <summary>
    /// The stage swept last (the real id, with its difficulty digit).
    /// </summary>
    public int NowSaodangId;

    /// <summary>
    /// The sweep button pressed last; "again" presses it once more.
    /// </summary>
    public GameObject Now_gb;

    /// <summary>
    /// Kept so Show2 can redraw the same item after a sweep.
    /// </summary>
    private string m_id;
    private GameObject m_back;
    private AccessConfigItem m_cfg;

    public void Show(string id, GameObject back)
    {
        m_back = back;
        ShowData(id);
    }

    /// <summary>
    /// Shows the item again, with the counts after the sweeps.
    /// </summary>
    public void Show2()
    {
        ShowData(m_id);
    }

    private void ShowData(string id)
    {
        m_id = id;
        m_cfg = ConfigManager.GetConfig<AccessConfigItem>(id);
        var prop = ConfigManager.GetConfig<PropConfigItem>(id);
        // Without a prop config, the id itself is shown as the name and used as the icon sprite
        // name.
        PropName.text = prop != null ? prop.Name : id;
        PropCount.text = PlayerData.GetCountByCfgID(id).ToString();
        if (PropIcon != null)
        {
            PropIcon.spriteName = prop != null ? PropGridHelp.GetIconName(prop) : id;
        }
        // Only DesType 2 shows the stage table. Any other type, or a missing config, shows the
        // description table, with empty text when m_cfg is null.
        bool stages = m_cfg != null && m_cfg.DesType == 2;
        Tables[0].SetActive(stages);
        Tables[1].SetActive(!stages);
        if (!stages)
        {
            Des.text = m_cfg != null ? m_cfg.Des : string.Empty;
            return;
        }
        var ids = StageIds();
        var names = new[] { m_cfg.Zhangjie1, m_cfg.Zhangjie2, m_cfg.Zhangjie3 };
        for (int i = 0; i < ListShaodang.Length; i++)
        {
            // A row shows only for a nonzero id among the three; if ListShaodang has more than
            // three rows, the extra rows stay hidden.
            bool has = i < ids.Length && ids[i] != 0;
            ListShaodang[i].SetActive(has);
            if (!has)
            {
                continue;
            }
            var map = ConfigManager.GetConfig<MapHardConfigItem>(ids[i]);
            NameShodang[i].text = names[i];
            NameMap[i].text = map != null ? map.Name : string.Empty;
            if (map != null)
            {
                MapIcons[i].spriteName = map.HeroIcon;
            }
            // A stage counts as open when its id is at most LocalStoreData.SLevel.CurLevel, the
            // same test DoSweep repeats: with CurLevel 10320, 10310 is open and 10330 is not.
            bool open = ids[i] <= LocalStoreData.SLevel.CurLevel;
            BrtShaodang[i].SetActive(open);
            NoOpen[i].SetActive(!open);
            MapIcons[i].Greyed = !open;
        }
    }

    private int[] StageIds()
    {
        return new[] { m_cfg.Guanka_id1, m_cfg.Guanka_id2, m_cfg.Guanka_id3 };
    }

    /// <summary>
    /// Presses the last sweep button again; before the first sweep Now_gb is null and the call does
    /// nothing.
    /// </summary>
    public void OnSaodangClick()
    {
        if (Now_gb != null)
        {
            OnClickSaodang(Now_gb);
        }
    }

    public void OnClickSaodang(GameObject sender)
    {
        // Sweeping needs player level 7; the notice is built from three localized parts around the
        // number.
        if (PlayerData.Lv < 7)
        {
            Gui.ShowWord(LocalizationManager.Instance.GATData.Get("GetHeroPiece.cs_0") + "7" + LocalizationManager.Instance.GATData.Get("GetHeroPiece.cs_1") + "、" + LocalizationManager.Instance.GATData.Get("GetHeroPiece.cs_2"));
            return;
        }
        // Stored before the ticket check because CheckSweep and DoSweep read the button from here
        // after the confirm.
        Now_gb = sender;
        if (PlayerData.GetCountByCfgID(SweepTicket) == 0)
        {
            Confirm_sweep.SetActive(true);
            DesShow.SetActive(false);
            // The confirm's yesbtn and nobtn are rewired on every open. An existing
            // UIButtonMessage is reused, so repeated opens don't stack handlers, and a missing
            // child is skipped.
            var yes = Confirm_sweep.transform.Find("yesbtn");
            var no = Confirm_sweep.transform.Find("nobtn");
            if (yes != null)
            {
                var msg = yes.GetComponent<UIButtonMessage>();
                if (msg == null) msg = yes.gameObject.AddComponent<UIButtonMessage>();
                msg.target = gameObject;
                msg.functionName = "CheckSweep";
            }
            if (no != null)
            {
                var msg = no.GetComponent<UIButtonMessage>();
                if (msg == null) msg = no.gameObject.AddComponent<UIButtonMessage>();
                msg.target = gameObject;
                msg.functionName = "Cancel";
            }
        }
        else
        {
            DoSweep();
        }
    }

    public void Cancel()
    {
        Confirm_sweep.SetActive(false);
        DesShow.SetActive(true);
    }

    public void CheckSweep()
    {
        // Only the local ingot count is checked here; the 2 ingots are taken in OnSweepRes once
        // the server answers.
        if (PlayerData.Ingot >= 2)
        {
            DoSweep();
        }
        else
        {
            Gui.ShowBuyGold2();
        }
    }

    private void DoSweep()
    {
        int index;
        // The button's name must parse as 1, 2 or 3; a misnamed button or a missing config ends
        // the sweep silently.
        if (m_cfg == null || Now_gb == null || !int.TryParse(Now_gb.name, out index) || index < 1 || index > 3)
        {
            return;
        }
        int gid = StageIds()[index - 1];
        // An id of 0, a stage above CurLevel, or an id shorter than four digits stops here; the
        // length test guards the str[3] read below.
        if (gid == 0 || gid > LocalStoreData.SLevel.CurLevel || gid.ToString().Length < 4)
        {
            return;
        }
        var stage = ConfigManager.GetConfig<MapHardConfigItem>(gid);
        // Energy is checked against the stage config; without one, the sweep goes on with no local
        // energy check.
        if (stage != null && stage.Energy > PlayerData.RoleData.energy)
        {
            StartCoroutine(Gui.TryShowBuyEnergyUI());
            return;
        }
        NowSaodangId = gid;
        // The fourth digit is the difficulty; the request names the stage with it set to 1, as
        // GetHeroPiece does: 10320 is sent as 10310 with difficulty 2.
        string str = gid.ToString();
        int nandu = str[3] - '0';
        int cid = int.Parse(str.Substring(0, 3) + "1" + str.Substring(4));
        StartCoroutine(Sweep(cid, nandu));
    }

    private IEnumerator Sweep(int cid, int nandu)
    {
        var net = AppRoot.GetInstance<NetworkManager>();
        var con = new BattleConsume { result = 1, heros = new List<int> { 4999000 } };
        // OnSweepRes runs only for a zero reply state, so nothing is charged when the server
        // refuses the sweep.
        yield return StartCoroutine(net.SweepBattlePost(cid, nandu, con, new System.Action<BattleRewardRes>(OnSweepRes)));
    }

    private void OnSweepRes(BattleRewardRes obj)
    {
        // A sweep_b_index of -1 is settled by taking 2 ingots locally; any other value removes one
        // item at that bag index.
        if (obj.sweep_b_index == -1)
        {
            PlayerData.Cost(new PlayerCost { Ingot = 2 });
        }
        else
        {
            PlayerData.DelPropByBindex(obj.sweep_b_index, 1);
        }
        Confirm_sweep.SetActive(false);
        AppRoot.GetInstance<CacheData>().Num_add(10, 1);
        ++PlayerData.SweepCount;
        var stage = ConfigManager.GetConfig<MapHardConfigItem>(NowSaodangId);
        // olddata is taken before the result panel opens and is passed to it; a missing stage
        // config counts as 0 energy and 0 exp.
        var olddata = AppRoot.GetInstance<BattleManager>().DealResultValueInPVE(obj, true, stage != null ? stage.Energy : 0, true);
        DesShow.SetActive(false);
        ShaoDangShow.gameObject.SetActive(true);
        ShaoDangShow.Pcc = this;
        ShaoDangShow.Show(obj, olddata, stage != null ? stage.Exp : 0, null);
        PlayerData.Cost(new PlayerCost { Gold = obj.gold });
        if (obj.items != null)
        {
            PlayerData.AddProp(obj.items);
        }
        if (obj.roleUpgradeAwards != null)
        {
            Gui.ShowLevelUpUI(PlayerData.RoleData, obj.roleUpgradeAwards, this);
            // A level-up hides this panel by zero scale rather than by deactivating it, so the
            // panel keeps its state while the level-up screen shows.
            transform.localScale = Vector3.zero;
        }
    }

    public void OnCloseClick()
    {
        Close();
    }

    /// <summary>
    /// Reactivates the object given to Show, if any, before the base close runs.
    /// </summary>
    protected override void OnClose()
    {
        if (m_back != null)
        {
            m_back.SetActive(true);
        }
        base.OnClose();
    }
}
