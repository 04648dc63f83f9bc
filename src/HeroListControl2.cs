/*
 * List entry for recruiting a hero from pieces. Setting Cfg draws the name, frame, icon and type
 * from a ModelConfigItem, and Show draws piece progress and stars. GetHeroBrt either composes the
 * hero or calls GameUIManager.ShowGetHeroPieceui. Composing runs ComposePiece, which waits on
 * NetworkManager.HeroHecheng with m_netting guarding against overlap. OnHeroHechengRes then adds
 * the hero, subtracts the pieces, and updates the town, a local flag and an achievement. Cfg must
 * be set before Show or GetHeroBrt, which read m_cfg.
 */
using UnityEngine;
using System.Collections;
using SerData;
using GameData;
/// <summary>
/// 英雄碎片招募列表Item
/// </summary>
public class HeroListControl2 : HeroListControl
{
    private ModelConfigItem m_cfg;
    /// <summary>
    /// Replaces the base Cfg, which reads Data, with a stored config. The setter redraws the name,
    /// the frame by Grade, the icon by config ID and the type.
    /// </summary>
    public override ModelConfigItem Cfg
    {
        get
        {
            return m_cfg;
        }
        set
        {
            m_cfg = value;
            Lab_heroName.text = m_cfg.Name;
            Spr_frame.spriteName = "frame" + m_cfg.Grade;
            Spr_icon.spriteName = m_cfg.ID;
            Spr_heroType.spriteName = GetHeroType(m_cfg.AtrType);
        }
    }

    #region Unity编辑器参数
    private bool m_netting = false;

    #endregion

    #region 本地数据

    #endregion

    NetworkManager m_net;
    string m_nowHeroId = string.Empty;

    #region 本地方法

    public GameObject Mask, Spr, Eff;
    public UILabel ValueText;
    public UISprite Spr_Value;
    public GameObject[] Stars;
    public UILabel CantGet;

    public UISlider Value;


    public void Show()
    {
        int mCount = PlayerData.GetOneHeroPiece(m_cfg.ID);
        ValueText.text = mCount.ToString() + "/" + m_cfg.NeedCount;
        int num = m_cfg.Star;
        // Only switches stars on, up to m_cfg.Star, so Stars must hold at least that many.
        for (int i = 0; i < num; i++)
        {
            Stars[i].SetActive(true);
        }
        // With enough pieces the slider is full and Spr and Eff are shown. Otherwise the slider
        // shows the fraction; for example, 30 of 80 gives 0.375.
        if (mCount >= m_cfg.NeedCount)
        {
            Mask.SetActive(false);
            Value.sliderValue = 1;
            Spr.SetActive(true);
            Spr_Value.spriteName = "q3";
            CantGet.text = string.Empty;
            Eff.SetActive(true);
        }
        else
        {
            Spr_Value.spriteName = "q2";
            if (mCount == 0)
            {
                Value.sliderValue = 0;
            }
            Value.sliderValue = (float)mCount / (float)m_cfg.NeedCount;
            CantGet.text = string.Empty +LocalizationManager.Instance.GATData.Get("HeroListControl2.cs_0")+"";
            Spr.SetActive(false);
            Eff.SetActive(false);
        }
    }

    public void GetHeroBrt()
    {
        int mCount = PlayerData.GetOneHeroPiece(m_cfg.ID);

        if (mCount >= m_cfg.NeedCount)   //能招募
        {
            OnClickPiece();
        }
        else
        {
            GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
            gui.ShowGetHeroPieceui(m_cfg.ID, this.gameObject);
        }
    }


    private void OnClickPiece()
    {
        m_nowHeroId = m_cfg.ID;
        // An empty config ID, or a hero already owned, ends here without a request.
        if (string.IsNullOrEmpty(m_nowHeroId))
        {
            return;
        }
        //判断是否已经拥有该武将
        if (PlayerData.GetRedHero(m_nowHeroId) != null)
        {
            return;
        }
        StartCoroutine(ComposePiece());
    }

    /// <summary>
    /// 碎片合成
    /// </summary>
    private IEnumerator ComposePiece()
    {
        // m_netting is set before the request and cleared after it completes, so a click during a
        // pending request starts nothing.
        if (m_netting)
        {
            yield break;
        }
        m_netting = true;
        m_net = AppRoot.GetInstance<NetworkManager>();
        yield return StartCoroutine(m_net.HeroHecheng(OnHeroHechengRes, m_nowHeroId));

        m_netting = false;
    }

    /// <summary>
    /// A null response, a null general or a general_id of 0 changes nothing.
    /// </summary>
    private void OnHeroHechengRes(SerData.HeroRes obj)
    {
        if (null == obj)
        {
            return;
        }
        if (null == obj.general)
        {
            return;
        }
        if (obj.general.general_id == 0)
        {
            return;
        }
        string heroCfgId = obj.general.general_id.ToString();
        var heroi = new GameData.RedHeroBattleData(obj.general);
        ModelConfigItem modelCfg = ConfigManager.GetConfig<ModelConfigItem>(heroCfgId);
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowGetHeroPanel(modelCfg.DefaultModel, null, obj.general.general_id);
        // The hero is added, and the model's NeedCount pieces are subtracted locally.
        PlayerData.AddHero(heroi);
        int needCount = modelCfg.NeedCount;
        PlayerData.SubtractHeroSomePiece(obj.general.general_id, needCount);
        GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);

        // Expects a root object named home in the scene; GetComponent is called on the Find result
        // without a null check.
        GameObject mgb = GameObject.Find("/home");
        TownControl tmc = mgb.GetComponent<TownControl>();
        if (tmc != null)
        {
            tmc.Bar_tujian_success();
        }

        // The SoftBoot_bar_tujian flag is set to 1 when it is missing or 0.
        if (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_bar_tujian") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_bar_tujian") == 0)
        {
            LocalStoreData.SSoftBoot.SetInt("SoftBoot_bar_tujian", 1);
        }

        PlayerData.UpdateAchievement((int)EmAchievementType.TujianSL);
    }
    #endregion
}
