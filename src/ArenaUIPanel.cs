/*
 * Drives the arena battle HUD. Init fills both sides' names and levels from CacheData and
 * PlayerData, and stores the two town nodes and the ArenaField found on BattleManager. From then
 * on, Update refreshes each town's HP label and bar and the timer label every frame. When the
 * player's VIP level does not allow skipping, the skip button is greyed and rerouted to a message
 * naming the VIP level required.
 */
using UnityEngine;
using System.Collections.Generic;
using GameData;




public class ArenaUIPanel : SUIPanel
{
    
    public GameObject BattleManager;
    public UISprite SprOneClick;
    public UIImageLabel Time;
    public UILabel LeftTHpLab;
    public UILabel RightTHpLab;
    public UISprite LeftTHpSlide;
    public UISprite RightTHpSlide;
    public UILabel LeftLvLab;
    public UILabel RightLvLab;
    public UILabel LeftName;
    public UILabel RightName;
    public GameObject StartObj;
    public List<ArenaHeroPanel> LeftHerosPanel;
    public List<ArenaHeroPanel> RightHerosPanel;
    private ArenaNode leftTown;
    private ArenaNode rightTown;
    private ArenaField m_battleManagera;


    /// <summary>
    /// Walks the VIP table in its stored order and reports the ID of the first entry whose
    /// Pvp_oneClick is 1 as the level needed; nothing is shown if the table is missing or no entry
    /// qualifies.
    /// </summary>
    public void OnClickOneClickBtn(GameObject sender)
    {
        VipDataConfig tempconfig = ConfigManager.GetConfigs<VipDataConfig>();
        if (tempconfig != null)
        {
            foreach (VipDataConfigItem ce in tempconfig.Datas)
            {

                if (ce.Pvp_oneClick == 1)
                {
                    AppRoot.GetInstance<GameUIManager>().ShowWord("スキップ機能はVIP" + ce.ID + "に達したら開放されます");
                    break;
                }
            }
        }

    }


    /// <summary>
    /// VIP >= 支持一键哪个
    /// </summary>
    public void SetSpr_oneclick()
    {
        if (SprOneClick != null)
        {
            UIButtonMessage btns = SprOneClick.GetComponent<UIButtonMessage>();
            VipDataConfigItem tempconfig = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
            // A missing config for the current VIP level counts the same as a level without the
            // feature; when the feature is allowed, the button is left untouched.
            if (tempconfig == null || tempconfig.Pvp_oneClick == 0)
            {
                btns.target = gameObject;
                btns.functionName = "OnClickOneClickBtn";
                SprOneClick.Greyed = true;
            }
            
        }
    }

    public void Init(ArenaNode lTown, ArenaNode rTown)
    {
        m_battleManagera = BattleManager.GetComponent<ArenaField>();
        CacheData data = AppRoot.GetInstance<CacheData>();
        LeftName.text = data.Name;
        // Names of seven or more characters get a different local scale on their label.
        if (LeftName.text.Length >= 7)
        {
            LeftName.transform.localScale = new Vector3(22, 22, 0);
        }
        LeftLvLab.text = PlayerData.RoleData.level.ToString();
        RightName.text = data.RightName; 
        if (RightName.text.Length >= 7)
        {
            RightName.transform.localScale = new Vector3(22, 22, 0);
        }
        RightLvLab.text = data.Level;

        LeftTHpLab.text = lTown.Hp.ToString();
        RightTHpLab.text = rTown.Hp.ToString();

        LeftTHpSlide.fillAmount = 1;
        RightTHpSlide.fillAmount = 1;

        leftTown = lTown;
        rightTown = rTown;
        StartObj.SetActive(false);
    }
    private void LabNumChange(int value)
    {
        Time.Text = value.ToString();
    }

    public void OnPauseBtnClick()
    {
        GameUIManager guiManager = AppRoot.GetInstance<GameUIManager>();
        guiManager.ShowBattleMask("1");
    }

    public void ActiveTime()
    {
        // Counts the Time label down from 90 to 0 over 90 seconds, calling LabNumChange by name on
        // each tween update; once Init has set the ArenaField, Update also writes this label every
        // frame.
        iTween.ValueTo(Time.gameObject, iTween.Hash("from", 90, "to", 0, "time", 90, "onupdate", "LabNumChange", "onupdatetarget", this.gameObject)); 
    }

    private void Update()
    {
        if (leftTown != null)
        {
            SetTownValue(LeftTHpLab, LeftTHpSlide, leftTown);
        }
        if (rightTown != null)
        {
            SetTownValue(RightTHpLab, RightTHpSlide, rightTown);
        }
        if (m_battleManagera != null)
        {
            Time.Text = m_battleManagera.SetTime();
        }
    }

    private void SetTownValue(UILabel hplab, UISprite hpslide, ArenaNode node)
    {
        float fillamount = 0;
        hplab.text = node.Hp.ToString();
        // HP as a fraction of HpMax, e.g. 750 of 1000 gives a 0.75 fill; HpMax must be positive
        // for a usable value.
        fillamount = (float)node.Hp / (float)node.HpMax;
        hpslide.fillAmount = fillamount;
    }
}
