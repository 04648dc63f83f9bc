/*
 * Drives one selectable soldier entry in the barracks grid. InitData stores the soldier's config
 * and the owning panel, then ShowData looks up the player's record for that soldier, decides
 * whether the entry is open, creates a level-1 record when it is open but missing, and fills the
 * labels, icon and lock sprite. Each ShowData run also works out the population cost per unit and
 * for all of this soldier's units, and the panel sums these. UpdateData re-runs ShowData, which
 * also replays a short scale pulse, and a click hands this entry to the panel as the selection.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class BuildCampControl : MonoBehaviour
{
    public UISprite Spr_redPoint;
    /** 等级文字*/
    public UILabel LbLv;
    /** 名字文字*/
    public UILabel LbName;
    /** 个数文字*/
    public UILabel LbCount;
    /** 图标图片*/
    public UISprite SpIcon;
    /** 选中图片*/
    public UISprite SpSelect;
    /** 未开放图片*/
    public UISprite SpLock;
    /// <summary>
    /// Set from the model config's CostPopulation on every ShowData run.
    /// </summary>
    public int m_renkou;//单位人口数
    /// <summary>
    /// Per-unit cost times unit count, e.g. cost 2 with 5 units gives 10; it stays 0 for a closed
    /// entry because the count is never read. The panel adds these up for its population readout.
    /// </summary>
    public int m_allRK;//全部人口数

    public HeroOpenConfigItem CfgData { get; private set; }

    public GameData.BlackHeroData Herodata
    {
        get;
        set;
    }

    public bool Open { get; private set; }

    public bool LockState { get; private set; }

    private BuildCampPanel m_panel;
    /// <summary>
    /// Must run before UpdateData or OnClick, since ShowData reads CfgData and OnClick uses the
    /// stored panel.
    /// </summary>
    public void InitData(HeroOpenConfigItem data, BuildCampPanel panel)
    {
        this.CfgData = data;
        m_panel = panel;

        ShowData();
    }
    /// <summary>
    /// Scales the entry up to 1.1 over 0.05 s, waits the same time, then tweens it back to 1.
    /// </summary>
    IEnumerator Ani()
    {
        TweenScale.Begin(gameObject, 0.05f, new Vector3(1.1f, 1.1f, 1.1f));
        yield return new WaitForSeconds(0.05f);
        TweenScale.Begin(gameObject, 0.05f, Vector3.one);
    }

    private void ShowData()
    {
        StartCoroutine(Ani());
        // Null when the player has no record for this soldier.
        this.Herodata = PlayerData.GetBlackHero(CfgData.ID);
        int num = 0;
        int lv = 1;
        Open = false;
        const int cBuildUnitId = 103001;
        var buildOpenConfig = ConfigManager.GetConfig<BuildingOpenConfigItem>(cBuildUnitId);

        // Opening needs two things: the player level must reach this building's OpenLevel, and the
        // building level must reach OpenLevelNeed, or the soldier is already the player's (unlocked
        // by paying). A missing building config keeps the entry closed.
        if (buildOpenConfig != null && buildOpenConfig.OpenLevel <= PlayerData.Lv)
        {
            var curBuildLevel = LocalStoreData.SBuilding.GetBuildingLevel(cBuildUnitId.ToString());
            Open = curBuildLevel >= this.CfgData.OpenLevelNeed || Herodata != null;
        }
        if (Open)
        {
            // Open but unowned: builds a level-1 record whose general_id and type both come from
            // the config ID, adds it, then reads it back so Herodata refers to the stored record.
            if (Herodata == null)
            {
                SerData.SerBlackHeroData ser = new SerData.SerBlackHeroData();
                ser.general_id = System.Convert.ToInt32(CfgData.ID);
                ser.type = System.Convert.ToInt32(CfgData.ID);
                ser.level = 1;
                GameData.BlackHeroBattleData battleData = new GameData.BlackHeroBattleData(ser);
                PlayerData.AddUnit(battleData);
                Herodata = PlayerData.GetBlackHero(CfgData.ID);
            }
            lv = ((int)this.Herodata.BattleData.Level);
            num = (int)this.Herodata.BattleData.Count;
            // Inside this branch Open is true, so LockState ends false here and true in the else
            // branch; the lock sprite therefore shows only on closed entries.
            LockState = !Open;
        }
        else
        {
            LockState = true;
        }

        // Read under the same ID as the soldier config; its Name, DefaultModel and CostPopulation
        // feed the labels, icon and population values.
        ModelConfigItem data = ConfigManager.GetConfig<ModelConfigItem>(CfgData.ID);
        if (Open)
        {
            this.LbLv.text = "LV" + lv;
            this.LbCount.text = num.ToString();
            this.LbCount.color = new Color(0.77f, 0.92f, 0.03f);
            this.LbName.text = data.Name;
            this.LbName.transform.localScale = new Vector3(18, 18);
            this.LbName.color = Color.white;
            this.LbName.OutLineSize = 2;
            this.LbName.EftOutline = true;
            this.SpIcon.color = Color.white;
        }
        else
        {
            // A closed entry hides level and count, shows the building level it needs in the name
            // label, greys the icon and hides the red point.
            this.LbLv.text = string.Empty;
            this.LbCount.text = string.Empty;
            this.LbName.transform.localScale = new Vector3(18, 18);
            this.LbName.text = "LV" + CfgData.OpenLevelNeed + "～で開放";
            this.LbName.color = new Color(0.28f, 0.17f, 0.025f);
            this.SpIcon.color = Color.gray;
            Spr_redPoint.enabled = false;
        }
        SpLock.enabled = LockState;
        this.SpIcon.spriteName = data.DefaultModel;
         
        m_renkou = data.CostPopulation;
        m_allRK = m_renkou * num;
        
    }

    /// <summary>获取该类兵种可以升级的最高等级</summary>
    private int GetSoliderCanMaxLv(string soliderId)
    {
        const int cBuildUnitId = 103001;
        int buildLvId = LocalStoreData.SBuilding.GetBuildingLevel(cBuildUnitId.ToString());
        var soliderLvLimitData = ConfigManager.GetConfig<SoliderLevelLimitConfigItem>(buildLvId);

        switch (soliderId)
        {
            case "4100001":
                return soliderLvLimitData.lvMax_1;
            case "4100002":
                return soliderLvLimitData.lvMax_2;
            case "4100003":
                return soliderLvLimitData.lvMax_3;
            case "4100004":
                return soliderLvLimitData.lvMax_4;
            case "4100005":
                return soliderLvLimitData.lvMax_5;
            case "4100006":
                return soliderLvLimitData.lvMax_6;
            case "4100007":
                return soliderLvLimitData.lvMax_7;
            case "4100008":
                return soliderLvLimitData.lvMax_8;
            default:
                return 0;
        }
    }
    public void UpdateData()
    { 
        ShowData();
    }

    /// <summary>
    /// The required BoxCollider lets NGUI deliver this click; the panel decides whether the
    /// selection changes.
    /// </summary>
    void OnClick()
    {
        m_panel.SelectControl(this);
    }
}
