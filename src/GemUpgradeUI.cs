/*
 * Upgrade panel for the gem in CacheData.ShowGemInfoUIItemData. It shows the current gem and the
 * gem its GemNextId points to side by side, with their names and levels, the icon of the resource
 * used for the upgrade cost, and the piece cost against the pieces owned. Confirming checks the
 * piece count first, then sends the upgrade request in a guarded coroutine and closes. Like the
 * other gem panels, it closes whenever CacheData.IsLockGemModel is false.
 */
using Assets.Scripts.Game.Gem.UI.ShowInfoUI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GemUpgradeUI : SUIMaskPanel
{
    public GemItemInfo m_GemItemInfo;

    public GemItemInfo m_GemItemOtherInfo;

    public UILabel m_LblCurrentName;

    public UILabel m_LblCurrentLv;

    public UILabel m_LblNextName;

    public UILabel m_LblNextLv;

    public UISprite m_SpIconCoin;

    public UISprite m_SpIconGold;

    public UISprite m_SpIconWine;

    public UISprite m_SpResIcon;

    public UISprite m_SpIconQulity;

    public UILabel m_LblCost;

    public UILabel m_LblCostRed;

    public UILabel m_LblLeave;

    public UILabel m_LblResNum;

    private int m_minNum;

    private int m_maxNum;

    private int m_gold;

    /// <summary>
    /// Stays set while the upgrade request is running, so repeated confirms return at once.
    /// </summary>
    private bool mOnUpgrade;

    public GemUpgradeUI()
    {
    }

    public override void OnUIShow(object[] args)
    {
        if (!CacheData.IsLockGemModel)
        {
            OnClose();
            return;
        }

        InitInfo();
        base.OnUIShow(args);
    }

    private void Update()
    {
        if (!CacheData.IsLockGemModel)
        {
            OnClose();
            return;
        }
    }

    public void InitInfo()
    {
        var uiItemData = CacheData.ShowGemInfoUIItemData;
        // The next-level item data is built from GemNextId. GemShowInfoUI's upgrade button checks
        // that this id is not negative before opening the panel.
        var uiItemDataOther = new GemUIItemData(uiItemData.ConfigItem.GemNextId);
        var showType = CacheData.ShowGemShowInfoType;
        //攻略宝石
        if (m_GemItemInfo != null)
        {
            m_GemItemInfo.Init();
            m_GemItemInfo.FillData(uiItemData, showType == GemShowInfo_Type.E_GemShowInfoBag);
        }

        if (m_GemItemOtherInfo != null)
        {
            m_GemItemOtherInfo.Init();
            // Both icons use the same bag flag from the show type, so the current and the next gem
            // render in the same mode.
            m_GemItemOtherInfo.FillData(uiItemDataOther, showType == GemShowInfo_Type.E_GemShowInfoBag);
        }

        InitShowInfo(uiItemData, uiItemDataOther);
        // Prop config 7010101 supplies the resource icon and its quality frame, which is "frame"
        // followed by the grade. When the config is missing, both sprites keep their previous
        // names.
        var propResOpenConfig = ConfigManager.GetConfig<PropConfigItem>(7010101);
        if (propResOpenConfig != null)
        {
            m_SpResIcon.spriteName = propResOpenConfig.Icon;
            m_SpIconQulity.spriteName = string.Format("frame{0}", propResOpenConfig.Grade);
        }
    }

    private void InitShowInfo(GemUIItemData uiItemData, GemUIItemData uiItemDataOther)
    {
        m_LblCurrentName.text = uiItemData.ConfigItem.Name;
        // Each level text is the level followed by a localized suffix, with separate keys for the
        // current and the next gem.
        m_LblCurrentLv.text = string.Format("{0}" + LocalizationManager.Instance.GATData.Get("GemUpgradeUI.cs_0") + string.Empty, uiItemData.ConfigItem.GemLevel);
        m_LblNextName.text = uiItemDataOther.ConfigItem.Name;
        m_LblNextLv.text = string.Format("{0}" + LocalizationManager.Instance.GATData.Get("GemUpgradeUI.cs_1") + string.Empty, uiItemDataOther.ConfigItem.GemLevel);
        ShowResInfo(uiItemData);
    }

    private void ShowResInfo(GemUIItemData gemUiItemData)
    {
        // Exactly one of the three currency icons is shown for a known resource type; any other
        // type hides all three.
        switch (gemUiItemData.ConfigItem.GemResCurrentType)
        {
            case GemConfigItem.GemResType.E_GEMRES_CION:
                {
                    m_SpIconCoin.gameObject.SetActive(true);
                    m_SpIconGold.gameObject.SetActive(false);
                    m_SpIconWine.gameObject.SetActive(false);
                }
                break;
            case GemConfigItem.GemResType.E_GEMRES_GOLD:
                {
                    m_SpIconCoin.gameObject.SetActive(false);
                    m_SpIconGold.gameObject.SetActive(true);
                    m_SpIconWine.gameObject.SetActive(false);
                }
                break;
            case GemConfigItem.GemResType.E_GEMRES_WINE:
                {
                    m_SpIconCoin.gameObject.SetActive(false);
                    m_SpIconGold.gameObject.SetActive(false);
                    m_SpIconWine.gameObject.SetActive(true);
                }
                break;
            default:
                {
                    m_SpIconCoin.gameObject.SetActive(false);
                    m_SpIconGold.gameObject.SetActive(false);
                    m_SpIconWine.gameObject.SetActive(false);
                }
                break;
        }
        m_LblCost.gameObject.SetActive(false);
        m_LblCostRed.gameObject.SetActive(false);
        m_LblResNum.text = string.Format("X{0}", gemUiItemData.ConfigItem.GemResNum);
        // The piece cost goes to the normal label when the owned pieces reach it and to the red
        // label otherwise. Owning 3 of a required 5 shows 5 in red, and m_LblLeave shows 3.
        if (CacheData.CurrentGemPieceNum >= gemUiItemData.ConfigItem.GemPieceNum)
        {
            m_LblCost.gameObject.SetActive(true);
            m_LblCost.text = gemUiItemData.ConfigItem.GemPieceNum.ToString();
        }
        else
        {
            m_LblCostRed.gameObject.SetActive(true);
            m_LblCostRed.text = gemUiItemData.ConfigItem.GemPieceNum.ToString();
        }
        m_LblLeave.text = CacheData.CurrentGemPieceNum.ToString();
    }

    /// <summary>
    /// Clears the current-gem icon and drops its reference, so later shows pass over it through the
    /// null check.
    /// </summary>
    protected override void OnClose()
    {
        if (m_GemItemInfo != null)
        {
            m_GemItemInfo.Clear();
            m_GemItemInfo = null;
        }
        base.OnClose();
    }

    public void OnCloseBtnClick(GameObject sender)
    {
        OnClose();
    }

    private void OnClickConfrim(GameObject sender)
    {
        // Too few pieces are caught before any request is sent. A localized error, looked up by
        // the enum name, is shown and no coroutine starts.
        if (CacheData.CurrentGemPieceNum < CacheData.ShowGemInfoUIItemData.ConfigItem.GemPieceNum)
        {
            LocalizationManager lc = AppRoot.GetInstance<LocalizationManager>();
            string msgExceptionInfo = lc.ErrorData.Get(ErrorMsg.ServerError_Gem_Upgrade_Piece_Buzu.ToString());//获取以本地语言显示的错误消息.

            GameUIManager m_GameUIManager = AppRoot.GetInstance<GameUIManager>();
            m_GameUIManager.ShowWord(msgExceptionInfo);
            return;
        }
        StartCoroutine(_OnClickConfrim());
    }

    private void InitShowInfo()
    {
    }

    private IEnumerator _OnClickConfrim()
    {
        //防止重复点击操作
        if (mOnUpgrade)
        {
            yield break;
        }
        // The guard stays set until the server call ends; then it is cleared and the panel closes.
        mOnUpgrade = true;
        //升级中...
        var uiItemData = CacheData.ShowGemInfoUIItemData;
        int generalId = CacheData.CurrentWarcraftRedHeroData.BattleData.GeneralID;
        int oldItemId = uiItemData.ConfigItem.GemId;
        int itemId = uiItemData.ConfigItem.GemNextId;
        var net = AppRoot.GetInstance<NetworkManager>();
        // Sends the target id, the slot type as an int, the hero's general id and the old gem id.
        yield return StartCoroutine(net.GetGemUpgrade(itemId, (int)uiItemData.mGemPosType, generalId, oldItemId));
        mOnUpgrade = false;
        OnClose();
    }
}
