/*
 * Base list entry that draws a hero's icon, level, stars, equipment slots, red point and god
 * marker from a RedHeroData. Setting Data starts the ShowData coroutine. That coroutine first
 * fills the icon, level, stars and each HeroListEquip in Hl_equip, which reads the hero back
 * through Hlc. One frame later it queries RedPointManager and sets the type, quality, name, frame
 * and god marker.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 英雄列表页Item基类
/// </summary>
public class HeroListControl : MonoBehaviour
{
    #region Unity编辑器参数
    public UISprite Spr_frame;     //高亮显示用
    public UISprite Spr_heroType; //通过ModelConfigItem里ModelConfigType.cs，配置
    public UILabel Lab_heroName;
    public UILabel Lab_pinjie;
    public HeroListEquip[] Hl_equip;
    public UIGrid Grid_star;
    public UILabel Lab_lv;
    public UISprite Spr_icon;
    public UISprite Spr_redPoint;
    public GameObject Spr_God;
    #endregion

    #region 本地数据

    /// <summary>
    /// 英雄总的数据，包括配置数据以及战斗数据
    /// </summary>
    [SerializeField]
    private GameData.RedHeroData m_data;

    #endregion

    #region 本地方法

    public GameData.RedHeroData Data
    {
        get { return this.m_data; }
        set
        {
            this.m_data = value;
            StartCoroutine(this.ShowData(this.m_data));
        }
    }

    public virtual ModelConfigItem Cfg
    {
        get
        {
            // Null with no data. The setter ignores its value here; HeroListControl2 overrides Cfg
            // with a stored config.
            return null != this.m_data ? this.m_data.ModelData : null;
        }
        set
        {
        }
    }

    /// <summary>
    /// Maps the attribute type to a sprite name; any other type falls back to the Atk sprite.
    /// </summary>
    protected string GetHeroType(EmHeroAtrType heroType)
    {
        switch (heroType)
        {
            case EmHeroAtrType.Atk:
                return 29.ToString();
            case EmHeroAtrType.Def:
                return 30.ToString();
            case EmHeroAtrType.Aid:
                return 31.ToString();
            case EmHeroAtrType.balanced:
                return 32.ToString();
        }
        return 29.ToString();
    }

    #endregion

    #region 界面数据显示
    private IEnumerator ShowData(GameData.RedHeroData data)
    {
        GameData.RedHeroBattleData bdata = data.BattleData;
        string mname = data.Icon;
        // The player's own hero uses a sprite name built from a fixed prefix and PlayerData.Sex
        // rather than data.Icon.
        if (data.IsPlayer)
        {
            mname = "499900" + PlayerData.Sex;
        }

        // An underscore is added to the sprite name whenever God_general_id is set.
        if (data.God_general_id > 0)
        {
            mname += "_";
        }
        Spr_icon.spriteName = mname;
        Lab_lv.text = bdata.Level.ToString();
        SetStar((int)bdata.StarLevel);
        // Expects six slots in Hl_equip. Each gets this entry as Hlc before Show, since Show reads
        // the hero through it.
        for (int i = 0; i < 6; i++)
        {
            Hl_equip[i].Hlc = this.GetComponent<HeroListControl>();
            Hl_equip[i].Show();
        }
        yield return 1;
        var rpm = AppRoot.GetInstance<RedPointManager>();
        // Any one of the four checks lights the red point. Nothing here turns it off, and
        // HeroListEquip.CheckState may also turn it on.
        if (rpm.CheckHeroCanWear(m_data) || rpm.CheckHeroCanUpSkill(m_data) || rpm.CheckHeroCanJinjie(m_data) || rpm.CheckHeroCanUpStar(m_data))
        {
            Spr_redPoint.enabled = true;
        }
        Spr_heroType.spriteName = GetHeroType(data.ModelData.AtrType);
        Lab_pinjie.text = "+" + data.BattleData.Quality;
        // For the player's hero the name is only the localized text; other heroes use the model
        // name.
        Lab_heroName.text = !data.IsPlayer ? data.ModelData.Name : string.Empty + LocalizationManager.Instance.GATData.Get("HeroListControl.cs_0") + "";
        Spr_frame.spriteName = "frame" + bdata.Quality;
        Spr_God.SetActive(false);
        ModelConfigItem cfg = ConfigManager.GetConfig<ModelConfigItem>(m_data.BattleData.GeneralID);
        // The god marker needs all five conditions: a god-enabled model, God_general_id still 0,
        // at least 5 stars, quality 9 or more, and a count of 100 or more for the hero's config
        // ID.
        if (cfg != null)
        {
            if (cfg.IsGodOpen)
            {
                if (m_data.God_general_id == 0)
                {
                    if ((int)m_data.BattleData.StarLevel >= 5)
                    {
                        if ((int)m_data.BattleData.Quality >= 9)
                        {
                            int nowPiece = PlayerData.GetCountByCfgID(m_data.BattleData.GeneralID);
                            if (nowPiece >= 100)
                            {
                                Spr_God.SetActive(true);
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
    private void SetStar(int num)
    {
        // Shows the first num of the five Grid_star children without repositioning the grid.
        for (int i = 0; i < 5; i++)
        {
            Grid_star.transform.GetChild(i).gameObject.SetActive(i < num);
        }
    }
}
