/*
 * Dialog for decomposing a chosen gem into a reward item. On show it reads the selected gem and
 * view type from CacheData, fills the gem panel, name and per-gem reward, and resets the chosen
 * quantity to 1. The minus, add and max handlers keep the quantity between 1 and the owned count,
 * updating the reward label and button states to match. Confirm stores the quantity and per-gem
 * reward in CacheData, waits for the decompose request, then closes. The dialog closes itself on
 * show, or on any frame, whenever CacheData.IsLockGemModel is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GemOpterationUI : SUIMaskPanel
{
    public GemItemInfo m_GemItemInfo;
    public UISprite SprMinus;
    public UISprite SprAdd;
    public UISprite SprMax;
    public UISprite SprIcon;
    public UISprite SprIconQuality;
    public UILabel Lab_name;
    public UILabel Lab_inputnum;
    public UILabel Lab_picename;
    public UILabel Lab_get;


    private int m_minNum;
    private int m_maxNum;
    /// <summary>
    /// Reward per gem, taken from the gem config's GemDecomposeNum.
    /// </summary>
    private int m_gold;
    /// <summary>
    /// True while a decompose request is running, so repeated confirms start no second request.
    /// </summary>
    private bool mOnDecompose = false;

    /// <summary>
    /// Quantity to decompose, kept between 1 and the owned count.
    /// </summary>
    int tmpGemnum = 1;

    public override void OnUIShow(object[] args)
    {
        // Closes before InitInfo runs, so nothing is filled when the flag is off.
        if (!CacheData.IsLockGemModel)
        {
            this.OnClose();
            return;
        }
        InitInfo();
        base.OnUIShow(args);
    }

    void Update()
    {
        if (!CacheData.IsLockGemModel)
        {
            this.OnClose();
            return;
        }
    }

    public void InitInfo()
    {
        GemUIItemData data = CacheData.ShowGemInfoUIItemData;
        GemShowInfo_Type showInfoType = CacheData.ShowGemShowInfoType;

        if (m_GemItemInfo != null)
        {
            m_GemItemInfo.Init();
            // The panel is told whether the dialog was opened from the bag view.
            m_GemItemInfo.FillData(data, (showInfoType == GemShowInfo_Type.E_GemShowInfoBag));
        }
        Lab_name.text = data.ConfigItem.Name;
        m_gold = data.ConfigItem.GemDecomposeNum;
        InitShowInfo();

        // The reward icon and its quality frame come from the prop config with this id; if none is
        // found, the sprites keep their previous names.
        PropConfigItem propConfigItem = ConfigManager.GetConfig<PropConfigItem>(7010101);
        if (propConfigItem != null)
        {
            SprIcon.spriteName = propConfigItem.Icon;
            SprIconQuality.spriteName = string.Format("frame{0}", propConfigItem.Grade);
        }
    }

    protected override void OnClose()
    {
        if (m_GemItemInfo != null)
        {
            m_GemItemInfo.Clear();
            m_GemItemInfo = null;
        }

        base.OnClose();
    }

    /// <summary>
    /// A disabled button is greyed to 0.4 and its BoxCollider is turned off so it takes no clicks;
    /// every sprite passed here must carry a BoxCollider.
    /// </summary>
    private void SetButtonEnable(bool isenable, UISprite sprite)
    {
        if (isenable)
        {
            sprite.color = new Color(1f, 1f, 1f, 1f);
            sprite.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            sprite.color = new Color(0.4f, 0.4f, 0.4f, 1f);
            sprite.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// 关闭按钮点击
    /// </summary>
    /// <param name="sender"></param>
    public void OnCloseBtnClick(GameObject sender)
    {
        this.OnClose();
    }

    private void OnClickMax(GameObject sender)
    {
        // Jumps to the full owned count (e.g. 7 gems at 5 each shows X35) and leaves only minus
        // active.
        tmpGemnum = CacheData.ShowGemInfoUIItemData.GemNum;
        Lab_inputnum.text = tmpGemnum.ToString();
        Lab_get.text = "X" + (m_gold * tmpGemnum);
        SetButtonEnable(false, SprMax);
        SetButtonEnable(false, SprAdd);
        SetButtonEnable(true, SprMinus);
    }

    /// <summary>
    /// 数量增加
    /// </summary>
    /// <param name="sender"></param>
    private void OnClickAdd(GameObject sender)
    {
        // At or above the owned count nothing changes.
        if (tmpGemnum >= CacheData.ShowGemInfoUIItemData.GemNum)
            return;
        tmpGemnum += 1;
        Lab_inputnum.text = tmpGemnum.ToString();
        Lab_get.text = "X" + (m_gold * tmpGemnum);
        // Minus is switched back on once the count is above 1, if it was off.
        if (tmpGemnum > 1)
        {
            if (SprMinus.GetComponent<BoxCollider>().enabled == false)
                SetButtonEnable(true, SprMinus);
        }
        if (tmpGemnum >= CacheData.ShowGemInfoUIItemData.GemNum)
        {
            SetButtonEnable(false, SprMax);
            SetButtonEnable(false, SprAdd);
        }
    }

    /// <summary>
    /// 数量减少
    /// </summary>
    /// <param name="sender"></param>
    private void OnClickMinus(GameObject sender)
    {
        if (tmpGemnum <= 1)
            return;
        tmpGemnum -= 1;
        Lab_inputnum.text = tmpGemnum.ToString();
        Lab_get.text = "X" + (m_gold * tmpGemnum);
        // Dropping below the owned count re-enables max and add; only max's collider is checked
        // because the two are always switched together.
        if (tmpGemnum < CacheData.ShowGemInfoUIItemData.GemNum)
        {
            if (SprMax.GetComponent<BoxCollider>().enabled == false)
            {
                SetButtonEnable(true, SprMax);
                SetButtonEnable(true, SprAdd);
            }
        }
        if (tmpGemnum <= 1)
        {
            SetButtonEnable(false, SprMinus);
        }
    }

    /// <summary>
    /// 确定分解
    /// </summary>
    /// <param name="sender"></param>
    private void OnClickConfrim(GameObject sender)
    {
        StartCoroutine(_OnClickConfrim());
    }

    /// <summary>
    /// Starts at 1 with minus off; when the gem's count is 1 or less, add and max are turned off as
    /// well.
    /// </summary>
    private void InitShowInfo()
    {
        tmpGemnum = 1;
        Lab_inputnum.text = tmpGemnum.ToString();
        Lab_get.text = "X" + (m_gold * tmpGemnum);
        SetButtonEnable(false, SprMinus);
        if (tmpGemnum >= CacheData.ShowGemInfoUIItemData.GemNum)
        {
            SetButtonEnable(false, SprMax);
            SetButtonEnable(false, SprAdd);
        }
    }

    private IEnumerator _OnClickConfrim()
    {
        if (mOnDecompose) yield break;
        mOnDecompose = true;
        GemUIItemData uiItemData = CacheData.ShowGemInfoUIItemData;
        // The request itself receives only the gem id and quantity; the per-gem reward reaches
        // other code only through CacheData.
        CacheData.GemOpterationUiNum = tmpGemnum;
        CacheData.GemOpterationUiGold = m_gold;
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        yield return StartCoroutine(net.GetGemDecompose(uiItemData.ConfigItem.GemId, tmpGemnum));
        // The flag is cleared only after the request coroutine finishes, and then the dialog
        // closes.
        mOnDecompose = false;
        OnClose();
    }
}
