/*
 * Shows a detail panel for one inventory prop and carries out its use and sell buttons. ShowInfo
 * stores the prop and the two ViewBtn handlers. ShowData then calls InitControls to return every
 * label to its base layout, and fills the panel from PropConfigItem, from GemConfigItem for IDs
 * starting with 7000, or from a WarcraftConfigItem when no prop config exists. OnBtn1Click and
 * OnBtn2Click either act on one unit through a ViewBtn.DealProp and close, or, when more than one
 * unit is owned, switch to the Show_Use[1] batch view. In that case m_btn1Btn2 records which
 * button started it, so YjTrue can finish with the chosen count. The saved layout fields and
 * m_limitLvDesText hold values that gem views overwrite, so the next show can put them back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameData;
public class PropViewPanel : SUIMaskPanel
{
    [HideInInspector]
    public Access M_access;
    public UIGrid M_grid;

    /// <summary>
    /// Two alternate views of the panel: index 0 is the detail view and index 1 carries the
    /// OneClickUse batch view. ShowInfo reopens index 0 each time, and the click handlers switch to
    /// index 1 when more than one unit is owned.
    /// </summary>
    public GameObject[] Show_Use;
    public UISprite SpIcon;
    public UISprite SpFrame;
    public UILabel LbName;//名字
    public UILabel LblifeLabel;//生命
    public UILabel LbgongnengLabel;//攻击
    public UILabel LbfangyuLabel;//防御
    public UILabel LbgongnengdesLabel;
    public GameObject Btn1;//使用
    public GameObject Btn2;//出售
    public GameObject Btn3;
    public UILabel GoldValue;//价格
    public UILabel LbLimitLv;//等级限制
    public UILabel LbLimitLvDes;//英雄等级
    public UILabel LbDes;//描述



    public UILabel LbGold;
    public UILabel LbtypeDes;//类型
    public UILabel LbPieceTip;//提示


    public UILabel GongnengLabeloneLabel;
    public UILabel GongnengLabelonebuffLabel;

    public UILabel GongnenglabeltwoLabel;
    public UILabel GongnengLabeltwobuffLabel;

    public UILabel GongnenglabelthreeLabel;
    public UILabel GongnengLabelthreebuffLabel;


    public GameObject BgSprite;
    public GameObject IconGameObject;//整个宝石的背景
    public GameObject UpGameObject;
    public GameObject DownGameObject;//种类
    public GameObject LbtypeGameObject;
    public GameObject btns;

    /// <summary>
    /// Shown and placed only by the gem layout in ShowData; InitControls hides all three, and
    /// SpeGameObjectone to three below, on every show.
    /// </summary>
    public GameObject JihuoGameObjectone;
    public GameObject JihuoGameObjecttwo;
    public GameObject JihuoGameObjectthree;


    public GameObject SpeGameObjectone;//一效果
    public GameObject SpeGameObjecttwo;//二效果
    public GameObject SpeGameObjectthree;//三效果

    /// <summary>
    /// Handlers passed to ShowInfo. Either may be null, which hides its button; the click handlers
    /// and YjTrue call DealProp on them with a count.
    /// </summary>
    ViewBtn m_btn1;
    ViewBtn m_btn2;
    /// <summary>
    /// The prop from the latest ShowInfo call; every click handler and YjTrue act on it.
    /// </summary>
    GameData.IProp m_data;
    private PropConfigItem m_propdata;
    /// <summary>
    /// Set to 1 by the use path of OnBtn1Click and to 2 by the sell path of OnBtn2Click before the
    /// batch view can open. YjTrue reads it to pick m_btn1 or m_btn2, taking m_btn2 for any value
    /// but 1, including the starting 0.
    /// </summary>
    int m_btn1Btn2;
    /// <summary>
    /// Design-time local positions of LbLimitLv and LbLimitLvDes, read by the first InitControls
    /// call and written back on every later show, because the gem layout moves both labels.
    /// </summary>
    Vector3 m_limitLvPos;
    Vector3 m_limitLvDesPos;
    /// <summary>
    /// Text of LbLimitLvDes before ShowGemOtherInfo first replaced it; null until then, and
    /// InitControls restores it only once it is set.
    /// </summary>
    string m_limitLvDesText;
    /// <summary>
    /// Guards the one-time capture in InitControls, so a later show never saves a gem-moved
    /// position as the base.
    /// </summary>
    bool m_layoutSaved;

    /// <summary>
    /// Returns the PropUIData on this object, adding one on first use, so repeated calls share one
    /// component and its Prop.
    /// </summary>
    private PropUIData GetOrAddProp()
    {
        var existing = GetComponent<PropUIData>();
        return existing != null ? existing : gameObject.AddComponent<PropUIData>();
    }

    public void ShowInfo(GameData.IProp data, ViewBtn btn1, ViewBtn btn2, bool btn3 = false, string lbPiece = "")
    {
        // An empty lbPiece marks a normal prop. Any other text makes OnBtn1Click treat the prop as
        // a fragment and go straight to DealProp, skipping every ID and type check.
        LbPieceTip.text = lbPiece;
        // Resets the view in case the last show ended in the batch view.
        Show_Use[0].SetActive(true);
        Show_Use[1].SetActive(false);
        m_data = data;
        m_btn1 = btn1;
        m_btn2 = btn2;
        // The button's text goes into the first UILabel found under it, so each button needs one.
        if (Btn1 != null && btn1 != null)
        {
            Btn1.SetActive(true);
            Btn1.GetComponentInChildren<UILabel>().text = btn1.BtnName;
        }
        if (Btn2 != null && btn2 != null)
        {
            Btn2.SetActive(true);
            Btn2.GetComponentInChildren<UILabel>().text = btn2.BtnName;
        }
        // The click handlers read the prop back from this component, and cast it to BagPropData
        // when they need a bag index.
        PropUIData PropUIData = GetOrAddProp();
        PropUIData.Prop = data;

        // ShowData moves Btn1 and Btn2 and may strip their colliders, but never sets them active,
        // so the null checks below still decide which buttons are shown.
        ShowData(data);


        if (btn1 == null)
        {
            Btn1.SetActive(false);
        }
        if (btn2 == null)
        {
            Btn2.SetActive(false);
        }
        // Btn3 is hidden unless the caller passes true.
        Btn3.SetActive(btn3);
    }


    /// <summary>
    /// Fills the panel in a fixed order: reset, gem layout for IDs starting with 7000, the general
    /// prop fields, then the gem labels again. Props with no PropConfigItem go to the warcraft
    /// lookup instead.
    /// </summary>
    void ShowData(IProp data)
    {
        // Runs first, so each show starts from the base layout and blank texts whatever the
        // previous prop set.
        InitControls();


        // A null result skips everything below and falls to the warcraft branch at the end.
        PropConfigItem cfg = ConfigManager.GetConfig<PropConfigItem>(data.RealID);
        if (cfg != null)
        {

            if (data.RealID.Substring(0,4) == "7000")
            {

                // When the gem switch is off, the colliders are removed so neither button can be
                // tapped. InitControls adds one back on the next show.
                if (CacheData.Tencent_Logininfo.Server.play_switch.gem != 1)
                {

                    Destroy(Btn1.GetComponent<BoxCollider>());
                    Destroy(Btn2.GetComponent<BoxCollider>());

                }



                // The gem layout stretches the background height from 420 to 554, lifts the icon
                // from y 141.6 to 205.6 and lifts the name from 166.6 to 232.1; InitControls puts
                // all three back on the next show.
                BgSprite.transform.localScale = new Vector3(375, 554, 1);
                IconGameObject.transform.localPosition = new Vector3(-114.5f, 205.6f, -1);
                LbDes.gameObject.transform.localPosition = new Vector3(-135,202.8f,-5f);
                LbLimitLv.gameObject.transform.localPosition = new Vector3(-64.5f, 174.6f, -5f);

                LbLimitLvDes.gameObject.transform.localPosition = new Vector3(15.5f, 174.6f, -5f);


                LbName.gameObject.transform.localPosition = new Vector3(-64.5f, 232.1f, -5f);
                UpGameObject.SetActive(true);
              
                DownGameObject.SetActive(true);

                // The three stat labels and the description label form rows 30 apart, from life at
                // y 124 down to the description at 34. ShowGemInfo moves the description up into
                // the first free row.
                LbgongnengLabel.gameObject.SetActive(true);
                LbgongnengLabel.gameObject.transform.localPosition = new Vector3(-144f, 64f, -5f);


                LbfangyuLabel.gameObject.SetActive(true);


                LbfangyuLabel.gameObject.transform.localPosition = new Vector3(-144f, 94f, -5f);


                LbgongnengdesLabel.gameObject.SetActive(true);
                LbgongnengdesLabel.gameObject.transform.localPosition = new Vector3(-144f, 34f, -5f);

                LblifeLabel.gameObject.SetActive(true);
                LblifeLabel.gameObject.transform.localPosition = new Vector3(-144f, 124f, -5f);



                // Suit title labels sit at y -23, -83 and -143, with each buff label 30 below its
                // title.
                GongnengLabeloneLabel.gameObject.transform.localPosition = new Vector3(-127f, -23f, -5f);
                GongnengLabelonebuffLabel.gameObject.transform.localPosition = new Vector3(-149f, -53f, -5f);

                GongnenglabeltwoLabel.gameObject.transform.localPosition = new Vector3(-127f, -83f, -5f);
                GongnengLabeltwobuffLabel.gameObject.transform.localPosition = new Vector3(-149f, -113f, -5f);

                GongnenglabelthreeLabel.gameObject.transform.localPosition = new Vector3(-127f, -143f, -5f);
                GongnengLabelthreebuffLabel.gameObject.transform.localPosition = new Vector3(-149f, -173f, -5f);



                // The button row drops from the base y of -135 to -225.21 to clear the taller gem
                // layout.
                btns.transform.localPosition = new Vector3(0f, -225.21f, 0f);




                JihuoGameObjectone.SetActive(true);
                JihuoGameObjectone.transform.localPosition = new Vector3(66, -79, 0);

                JihuoGameObjecttwo.SetActive(true);
                JihuoGameObjecttwo.transform.localPosition = new Vector3(66, -137, 0);


                JihuoGameObjectthree.SetActive(true);
                JihuoGameObjectthree.transform.localPosition = new Vector3(66, -21, 0);


                // The Spe rows at y -21, -82 and -143 line up with the three suit title labels.
                SpeGameObjectone.SetActive(true);
                SpeGameObjectone.transform.localPosition = new Vector3(-140, -21, 0);


                SpeGameObjecttwo.SetActive(true);
                SpeGameObjecttwo.transform.localPosition = new Vector3(-140f, -82f, 0f);

                SpeGameObjectthree.SetActive(true);
                SpeGameObjectthree.transform.localPosition = new Vector3(-140f, -143f, 0f);


                // May be null for IDs that have only a prop config; ShowGemInfo then does nothing.
                GemConfigItem Gemcfg = ConfigManager.GetConfig<GemConfigItem>(data.RealID);

                // IDs starting with 70005 that have a gem config finish here and skip the general
                // section, so the frame sprite is not set on this path.
                if (data.RealID.Substring(0, 5) == "70005" && Gemcfg != null)
                {
                    SpIcon.spriteName = Gemcfg.Icon;
                    ShowGemInfo(Gemcfg);
                    ShowGemOtherInfo(Gemcfg, data);
                    // Runs after ShowGemOtherInfo and replaces the name it wrote, so this path
                    // shows the level without the "Lv" prefix: a name with GemLevel 3 gives the
                    // name, two spaces and "3".
                    LbName.text = Gemcfg.Name + "  " + Gemcfg.GemLevel;
                    LbName.color = UnityEngine.Color.white;
                    return;
                }
                else
                {
                    // With a null Gemcfg this does nothing, and control then falls through to the
                    // general section and the gem pass after it.
                    ShowGemInfo(Gemcfg);


                }

               

            }


            // IDs matching either prefix get the fixed frame sprite; all others pick one by grade,
            // e.g. Grade 3 gives "frame3".
            if (data.RealID.Substring(0, 4) == "4200" || data.RealID.Substring(0, 5) == "49990")
            {
                SpFrame.spriteName = "framepis";
            }
            else
            {
              

                m_propdata = cfg;
                SpFrame.spriteName = "frame" + cfg.Grade;
            }

            var cfgid = data.RealID;

            PropConfigItem cfgs = ConfigManager.GetConfig<PropConfigItem>(cfgid);
            //提高道具品质颜色
            LbName.color = GameManager.GetPropColor(data.Grade);



            if (cfgs != null)

            {


                LbtypeDes.text = cfgs.TypeDes;
                LbGold.gameObject.SetActive(true);
                SpIcon.spriteName = cfgs.Icon;
                // This one ID takes its icon from the player's sex, so a Sex of 1 gives "4999001".
                if (data.RealID == "4999000")
                {
                    SpIcon.spriteName = "499900" + PlayerData.Sex;
                }
                LbName.text = cfgs.Name;
                GoldValue.text = cfgs.SellGold.ToString();
                // Clears both price texts for this ID; OnBtn1Click also returns early for it
                // without closing the panel.
                if (cfgs.ID == "5500201")
                {
                    GoldValue.text = string.Empty;
                    LbGold.text = string.Empty;
                }
                LbDes.text = cfgs.Des;
                LbLimitLv.text = cfgs.Level.ToString();
                // Red when the player is below the required level, green at or above it: player
                // level 20 against 25 gives red, 25 against 25 gives green. LbLimitLvDes copies
                // the same colour.
                LbLimitLv.color = PlayerData.Lv < cfgs.Level ? Color.red : Color.green;
                LbLimitLvDes.color = LbLimitLv.color;
      
            }
            else
            {
                LbGold.gameObject.SetActive(false);
   
                ResPropData res = data as ResPropData;
                if (res != null)
                {
                    SpIcon.spriteName = res.Icon;
                    if (data.RealID == "4999000")
                    {
                        SpIcon.spriteName = "499900" + PlayerData.Sex;
                    }
                    LbName.text = res.Name;
      
                }
                else
                {
                    SpIcon.spriteName = data.RealID;
                    if (data.RealID == "4999000")
                    {
                        SpIcon.spriteName = "499900" + PlayerData.Sex;
                    }
                }
            }
            // These checks run after the config branch, so they decide the final state of the
            // price labels: hero fragments and packages hide both, and any other type shows both.
            if (m_data.PropType == EmPropType.HeroFragment)
            {
                LbGold.gameObject.SetActive(false);
                GoldValue.gameObject.SetActive(false);
            }
            else if (m_data.PropType == EmPropType.Package)
            {
                LbGold.gameObject.SetActive(false);
                GoldValue.gameObject.SetActive(false);
            }
            else
            {
                LbGold.gameObject.SetActive(true);
                GoldValue.gameObject.SetActive(true);


            }
        	
			
			// This runs after the general section, so the gem layout wins over its price, type and
			// level settings. ShowGemOtherInfo reads Gemcfg.GemId, so it runs only when a gem config
			// exists for this RealID.
			if (data.RealID.Substring(0, 4) == "7000")
			{
                GemConfigItem Gemcfg = ConfigManager.GetConfig<GemConfigItem>(data.RealID);
				if (Gemcfg != null) ShowGemOtherInfo(Gemcfg, data);
			}

        }
        else
        {
            // Warcraft configs are keyed by RealID plus "_1". With no match here either, the panel
            // keeps the blank base layout from InitControls.
            WarcraftConfigItem warcraftCfg = ConfigManager.GetConfig<WarcraftConfigItem>(data.RealID + "_1");
            if (warcraftCfg != null)
            {
                SpFrame.spriteName = "frame" + warcraftCfg.Quality;
                //提高魔物品质颜色
                LbName.color = GameManager.GetPropColor(warcraftCfg.Quality);
                // The type text comes from the localization table rather than from the config.
                LbtypeDes.text = string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_0") + string.Empty;
                LbGold.gameObject.SetActive(true);
                SpIcon.spriteName = warcraftCfg.Icon;
                LbName.text = warcraftCfg.Name;
                GoldValue.text = warcraftCfg.SellPrice.ToString();
                LbDes.text = warcraftCfg.Desc;
                LbLimitLv.text = warcraftCfg.Use_level.ToString();
                LbLimitLv.color = PlayerData.Lv < warcraftCfg.Use_level ? Color.red : Color.green;
                LbLimitLvDes.color = LbLimitLv.color;
            }
        }
    }






    /// <summary>
    /// Restores the base layout and clears the texts that each show sets, undoing what the gem
    /// layout or an earlier prop changed; ShowData calls it before anything else.
    /// </summary>
    void InitControls()
    {
        if (!m_layoutSaved)
        {
            m_layoutSaved = true;
            m_limitLvPos = LbLimitLv.gameObject.transform.localPosition;
            m_limitLvDesPos = LbLimitLvDes.gameObject.transform.localPosition;
        }
        LbLimitLv.gameObject.transform.localPosition = m_limitLvPos;
        LbLimitLvDes.gameObject.transform.localPosition = m_limitLvDesPos;
        // Puts back the LbLimitLvDes text that ShowGemOtherInfo replaced, because non-gem props
        // never write this label themselves.
        if (m_limitLvDesText != null)
        {
            LbLimitLvDes.text = m_limitLvDesText;
        }

        // Base values for the numbers the gem layout in ShowData changes; when the layout is
        // edited, both places must stay in step.
        IconGameObject.transform.localPosition = new Vector3(-114.5f, 141.6f, -1);


        BgSprite.transform.localScale = new Vector3(375, 420, 1);
        LbDes.gameObject.transform.localPosition = new Vector3(-135, 70, -5f);
        LbDes.gameObject.SetActive(true);
        LbtypeDes.gameObject.transform.localPosition = new Vector3(14.82964f, 142.3152f, -5f);



        // Stat rows and their containers start hidden; only the gem layout turns them back on.
        UpGameObject.SetActive(false);
        DownGameObject.SetActive(false);

        LbgongnengLabel.gameObject.SetActive(false);
        LbfangyuLabel.gameObject.SetActive(false);

        LblifeLabel.gameObject.SetActive(false);


        GoldValue.gameObject.SetActive(true);
        LbGold.gameObject.SetActive(true);

        LbtypeGameObject.SetActive(true);
        LbtypeGameObject.transform.localPosition = new Vector3(-64.5f, 142.3152f, -5);



        Btn1.transform.localPosition = new Vector3(-80, 0l, 0f);
        // Each show adds a BoxCollider to a button that has none. The gem switch check in ShowData
        // destroys it.
        if (Btn1.GetComponent<BoxCollider>() == null) Btn1.AddComponent<BoxCollider>();
        Btn2.transform.localPosition = new Vector3(80l, 0l, 0f);
        LbName.gameObject.transform.localPosition = new Vector3(-64.5f, 166.6f, -5f);
        if (Btn2.GetComponent<BoxCollider>() == null) Btn2.AddComponent<BoxCollider>();


        JihuoGameObjectone.SetActive(false);
        JihuoGameObjecttwo.SetActive(false);
        JihuoGameObjectthree.SetActive(false);

        SpeGameObjectone.SetActive(false);
        SpeGameObjecttwo.SetActive(false);
        SpeGameObjectthree.SetActive(false);

        LbgongnengdesLabel.gameObject.SetActive(false);


        // Only these texts are cleared. The three stat labels, LbtypeDes and LbLimitLv keep their
        // last text until a branch in ShowData writes them.
        LbName.text = string.Empty;
        LbDes.text = string.Empty;
        GoldValue.text = string.Empty;


        GongnengLabeloneLabel.text = string.Empty;
        GongnenglabeltwoLabel.text = string.Empty;
        GongnenglabelthreeLabel.text = string.Empty;

        GongnengLabelonebuffLabel.text = string.Empty;
        GongnengLabeltwobuffLabel.text = string.Empty;
        GongnengLabelthreebuffLabel.text = string.Empty;

        // The non-gem button row; the gem layout moves it to -225.21.
        btns.transform.localPosition = new Vector3(0f,-135f,0f);
    }


    /// <summary>
    /// 使用道具按钮
    /// </summary>
    void OnBtn1Click(GameObject sender)
    {
        //碎片
        if (LbPieceTip.text != string.Empty)
        {
            // Fragment path: hands the prop to btn1's handler with a count of 1 and closes,
            // whatever the prop's type.
            m_btn1.DealProp(m_data,1);
            Close();
        }
        else
        {
            // Used by the ID cases below, which cast its Prop to BagPropData for the bag index;
            // that cast needs the prop to be one.
            PropUIData PropUIData = GetOrAddProp();

            // Special IDs are handled before the type checks; IDs not listed here go straight on
            // to them.
            switch (m_data.RealID)
            {
                //经验药水
                case "5500060":
                     {
                         // The four experience items differ only in the amount passed with the bag
                         // index: 100, 300, 1000 and 5000.
                         AppRoot.GetInstance<GameUIManager>().ShowHeroList_Expui(((BagPropData)PropUIData.Prop).Index, 100);
                         Close();
                         return;
                     }                
                case "5500061":
                    {
                        AppRoot.GetInstance<GameUIManager>().ShowHeroList_Expui(((BagPropData)PropUIData.Prop).Index, 300);
                         Close();
                         return;
                     }
                case "5500062":
                    {
                        AppRoot.GetInstance<GameUIManager>().ShowHeroList_Expui(((BagPropData)PropUIData.Prop).Index, 1000);
                         Close();
                         return;
                     }
                case "5500063":
                    {
                        AppRoot.GetInstance<GameUIManager>().ShowHeroList_Expui(((BagPropData)PropUIData.Prop).Index, 5000);
                        Close();
                        return;
                    }
                case "5500101":
                    {
                        AppRoot.GetInstance<GameUIManager>().ShowChangeName();
                        Close();
                        return;
                    }
                case "5500201":
                    {
                        // Returns without closing or acting, so the panel stays open.
                        return;
                    }
                case "5500091":
                    {
                        // With no league name the player gets a red message and the panel closes.
                        if (PlayerData.RoleData.league_name == string.Empty)
                        {
                            AppRoot.GetInstance<GameUIManager>().ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_1") + string.Empty, new Vector3(0, 140), new Vector3(0, 200), Color.red);
                            Close();
                            return;
                        }
                        // This break leads on to the type checks below when the player has a
                        // league.
                        break;
                    }
            }
            //礼包 盒子 入口
            if (m_data.PropType == EmPropType.Package)
            {
                // Packages go to btn1's handler one at a time and never reach the batch view.
                m_btn1.DealProp(m_data, 1);
                Close();
            }
            else if (m_data.PropType == EmPropType.Key)
            {
                // Keys only close the panel.
                Close();
            }
            else if (m_data.PropType == EmPropType.Box)
            {
                // A box needs the item named by its OpenKey; with no box config nothing happens
                // and the panel stays open.
                PropConfigItem PropConfigItemProp = ConfigManager.GetConfig<PropConfigItem>(m_data.RealID);
                if (PropConfigItemProp != null)
                {
                    GameData.BagPropData BagPropData = PlayerData.GetOnePropByCfgID(PropConfigItemProp.OpenKey);
                    if (BagPropData != null)
                    {
                        // Owning one or more keys opens the box through btn1's handler. No key
                        // entry, or a count of 0, shows the buy-key prompt with the key's name
                        // instead; the panel closes either way.
                        if (BagPropData.Count > 0)
                        {
                            m_btn1.DealProp(m_data, 1);
                            Close();
                        }
                        else
                        {
                            PropConfigItem propconfigitem = ConfigManager.GetConfig<PropConfigItem>(PropConfigItemProp.OpenKey);
                            GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
                            if (propconfigitem != null)
                            {
                                gameUIManager.ShowBoxBuyKey(propconfigitem.Name);
                            }
                            Close();
                        }
                    }
                    else
                    {
                        PropConfigItem propconfigitem = ConfigManager.GetConfig<PropConfigItem>(PropConfigItemProp.OpenKey);
                        GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
                        if (propconfigitem != null)
                        {
                            gameUIManager.ShowBoxBuyKey(propconfigitem.Name);
                        }
                        Close();
                    }
                }
            }
            else if (m_data.PropType == EmPropType.ZpAccess)
            {
                // Closes first, then opens the gem screen.
                Close();
                GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
                gameUIManager.ShowGemMainUI();
            }
            else
            {
                // Marks the use path, so YjTrue later calls m_btn1 if the batch view opens.
                m_btn1Btn2 = 1;
                string cfgID = PropUIData.Prop.RealID;
                PropConfigItem cfg = ConfigManager.GetConfig<PropConfigItem>(cfgID);
                // Only overlayable props can be used in bulk here. With more than one unit owned
                // the batch view opens instead of acting: 5 owned opens OneClickUse, while 1 owned
                // is used at once.
                if (cfg.Overlayable)
                {
                    if (PlayerData.GetCountByCfgID(cfgID) > 1)
                    {
                        
                        Show_Use[0].SetActive(false);
                        Show_Use[1].SetActive(true);
                        // The batch view's title depends on Btn1's current label. When it equals
                        // the localized entry, OneClickUse gets an empty string; otherwise it gets
                        // another localized text.
                        if (ObjectHelp.GetChildComponent<UILabel>(Btn1, "Label").text == string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_2") + string.Empty)
                        {
                            Show_Use[1].GetComponent<OneClickUse>().Show(cfgID, ((BagPropData)PropUIData.Prop).Index, string.Empty);
                        }
                        else
                        {
                            Show_Use[1].GetComponent<OneClickUse>().Show(cfgID, ((BagPropData)PropUIData.Prop).Index, string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_3") + string.Empty);
                        }

                    }
                    else
                    {
                        m_btn1.DealProp(m_data,1);
                        // The confirmation message is skipped when btn1's name equals a set
                        // localized entry; the panel closes either way.
                        if (m_btn1.BtnName != string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_4") + string.Empty)
                        {
                            AppRoot.GetInstance<GameUIManager>().ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_5") + string.Empty, new Vector3(0, 140), new Vector3(0, 200), Color.green);
                        }
                        Close();
                    }
                }
                else
                {
                    // Non-overlayable props are used one at a time, with a confirmation message.
                    m_btn1.DealProp(m_data,1);
                    AppRoot.GetInstance<GameUIManager>().ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_6") + string.Empty, new Vector3(0, 140), new Vector3(0, 200), Color.green);
                    Close();
                }
            }
        }
    }

    /// <summary>
    /// 出售按钮
    /// </summary>
    /// <param name="sender"></param>
	void OnBtn2Click(GameObject sender)
    {

        // For this type, the second button opens the gem operation screen instead of calling
        // m_btn2.
        if (m_data.PropType==EmPropType.ZpAccess)
        {
            Close();
            // The gem item, display mode and lock flag are stored in CacheData before the screen
            // is opened.
            CacheData.ShowGemInfoUIItemData = new GemUIItemData(m_data.RealID, m_data.Count);
            CacheData.ShowGemShowInfoType = GemShowInfo_Type.E_GemShowInfoBag;
            CacheData.IsLockGemModel = true;
            GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
            gameUIManager.ShowGemOpteration();
            return;
        }

        // Marks the sell path for YjTrue.
        m_btn1Btn2 = 2;
        PropUIData PropUIData = GetOrAddProp();
        string cfgID = PropUIData.Prop.RealID;

        // Unlike the use path, this counts owned units without checking Overlayable. More than one
        // opens the batch view, which again needs the prop to be a BagPropData.
        if (PlayerData.GetCountByCfgID(cfgID) > 1)
        {

            Show_Use[0].SetActive(false);
            Show_Use[1].SetActive(true);
            Show_Use[1].GetComponent<OneClickUse>().Show(cfgID, ((BagPropData)PropUIData.Prop).Index, string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_7") + string.Empty);
            Debug.Log(((BagPropData)PropUIData.Prop).Index);
        }

        else

        {
            // Hands a single unit to btn2's handler, shows a confirmation and closes.
            m_btn2.DealProp(m_data,1);
            AppRoot.GetInstance<GameUIManager>().ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_8") + string.Empty, new Vector3(0, 140), new Vector3(0, 200), Color.green);
            Close();
        }
    }

    /// <summary>
    /// 一键使用,一键出售
    /// </summary>
    /// <param name="count"></param>
    public void YjTrue(int count)
    {
        // Reached after the batch view picks a count. A value of 1 means the use button opened the
        // view; any other value means the sell button.
        if (m_btn1Btn2 == 1)
        {
            // The count goes to the handler unchanged, so choosing 5 in the batch view gives
            // DealProp(m_data, 5).
            m_btn1.DealProp(m_data, count);
            // As in the single-use path, the message is skipped when the button's name equals a
            // localized entry.
            if (m_btn1.BtnName != string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_9") + string.Empty)
            {
                AppRoot.GetInstance<GameUIManager>().ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_10") + string.Empty, new Vector3(0, 140), new Vector3(0, 200), Color.green);
            }
        }
        else
        {
            m_btn2.DealProp(m_data, count);
            if (m_btn2.BtnName != string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_11") + string.Empty)
            {
                AppRoot.GetInstance<GameUIManager>().ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("PropViewPanel.cs_12") + string.Empty, new Vector3(0, 140), new Vector3(0, 200), Color.green);
            }
        }
        // Closes in both branches, so the panel never stays open after a count is chosen.
        Close();
    }

    void OnBtn3Click(GameObject sender)
    {
    }

    /// <summary>
    /// Fills the gem text rows. It joins the three description parts, lists each positive stat and
    /// writes the three fixed suit entries. It then places up to three stat lines in the life,
    /// defence and attack labels and slides the description up into the first unused row. A null
    /// cfg leaves everything as it was.
    /// </summary>
    private void  ShowGemInfo( GemConfigItem cfg )
    {
        if (cfg != null)
        {

            // Null parts are skipped, and the rest are joined with no separator.
            string gemDes = string.Empty;
            if (cfg.GemDesc01 != null)
            {
                gemDes += cfg.GemDesc01;
            }
            if (cfg.GemDesc02 != null)
            {
                gemDes += cfg.GemDesc02;
            }
            if (cfg.GemDesc03 != null)
            {
                gemDes += cfg.GemDesc03;
            }


            LbgongnengdesLabel.text =string.Format("[41230a]{0}",gemDes);


            LbgongnengdesLabel.OutLineColor = UnityEngine.Color.white;
            LbgongnengdesLabel.OutLineSize = 0f;

            // Stats are added in a fixed order: attack, HP, crit, defence, hit, dodge. A zero or
            // negative value is left out.
            List<string> gemlist = new List<string>();

            if (cfg.GemAttack > 0)
            {
                gemlist.Add(string.Format("[41230a]攻撃 {0}", cfg.GemAttack));
            }

            if (cfg.GemLife > 0)
            {
                gemlist.Add(string.Format("[41230a]HP {0}", cfg.GemLife));
            }

            if (cfg.GemCrit > 0)
            {
                gemlist.Add(string.Format("[41230a]会心 {0}", cfg.GemCrit));
            }


            if (cfg.GemDefense > 0)
            {
                gemlist.Add(string.Format("[41230a]防御 {0}" , cfg.GemDefense));
            }

            if (cfg.GemHit > 0)
            {
                gemlist.Add(string.Format("[41230a]命中 {0}" , cfg.GemHit));
            }

            if (cfg.GemDodge > 0)
            {
                gemlist.Add(string.Format("[41230a]回避 {0}" , cfg.GemDodge));
            }


            // Three suit configs fixed by key, the same for every gem. Each title is "lv" plus the
            // suit's GemLevel plus a constant "(0/6)" count, and each buff line joins the suit's
            // four description parts.
            GemSuitConfigItem gemSuitConfigItemLv5 = ConfigManager.GetConfig<GemSuitConfigItem>(10001);
            GemSuitConfigItem gemSuitConfigItemLv6 = ConfigManager.GetConfig<GemSuitConfigItem>(10002);
            GemSuitConfigItem gemSuitConfigItemLv7 = ConfigManager.GetConfig<GemSuitConfigItem>(10003);



            if (gemSuitConfigItemLv5 != null)
            {
                GongnengLabeloneLabel.text = "lv" + gemSuitConfigItemLv5.GemLevel + "共鳴(0/6):";
                GongnengLabelonebuffLabel.text = gemSuitConfigItemLv5.GemSuitDesc01 + gemSuitConfigItemLv5.GemSuitDesc02 + gemSuitConfigItemLv5.GemSuitDesc03 + gemSuitConfigItemLv5.GemSuitDesc04;

            }

            if (gemSuitConfigItemLv6 != null)
            {
                GongnenglabeltwoLabel.text = "lv" + gemSuitConfigItemLv6.GemLevel + "共鳴(0/6):";
                GongnengLabeltwobuffLabel.text = gemSuitConfigItemLv6.GemSuitDesc01 + gemSuitConfigItemLv6.GemSuitDesc02 + gemSuitConfigItemLv6.GemSuitDesc03 + gemSuitConfigItemLv6.GemSuitDesc04;
            }

            if (gemSuitConfigItemLv7 != null)
            {
                GongnenglabelthreeLabel.text = "lv" + gemSuitConfigItemLv7.GemLevel + "共鳴(0/6):";
                GongnengLabelthreebuffLabel.text = gemSuitConfigItemLv7.GemSuitDesc01 + gemSuitConfigItemLv7.GemSuitDesc02 + gemSuitConfigItemLv7.GemSuitDesc03 + gemSuitConfigItemLv7.GemSuitDesc04;
            }



            // The description's place depends on the stat count. None puts it at y 124 in the life
            // row and clears all three stat labels; one puts it at 94 and two at 64. Three or more
            // leave it at 34 from ShowData. For example, attack 10 and HP 50 fill the life and
            // defence rows, and the description moves to 64.
            if (gemlist.Count <= 0)
            {
                LblifeLabel.text = string.Empty;
                LbfangyuLabel.text = string.Empty;
                LbgongnengLabel.text = string.Empty;
                LbgongnengdesLabel.transform.localPosition = new Vector3(-144, 124, -5f);
                return;

            }else if (gemlist.Count == 1)
            {
                LbgongnengdesLabel.transform.localPosition = new Vector3(-144, 94, -5f);

            }else if (gemlist.Count == 2)
            {
                LbgongnengdesLabel.transform.localPosition = new Vector3(-144, 64, -5f);

            }

      



            if (gemlist.Count > 0)
            {
                // Four or more stats fall to default, which writes none of the three labels.
                switch (gemlist.Count)
                {

                    case 1:
                        LblifeLabel.text = gemlist[0];
                        LblifeLabel.OutLineColor = UnityEngine.Color.white;
                        LblifeLabel.OutLineSize = 0;
                        LbfangyuLabel.text = string.Empty;
                        LbgongnengLabel.text = string.Empty;
                        break;

                    case 2:
                        LblifeLabel.text = gemlist[0];
                        LbfangyuLabel.text = gemlist[1];
                        LblifeLabel.OutLineColor = UnityEngine.Color.white;
                        LblifeLabel.OutLineSize = 0;
                        LbfangyuLabel.OutLineColor = UnityEngine.Color.white;
                        LbfangyuLabel.OutLineSize = 0;
                        LbgongnengLabel.text = string.Empty;
                        break;

                    case 3:
                        LblifeLabel.text = gemlist[0];
                        LbfangyuLabel.text = gemlist[1];
                        LbgongnengLabel.text = gemlist[2];
                        LblifeLabel.OutLineColor = UnityEngine.Color.white;
                        LblifeLabel.OutLineSize = 0;
                        LbfangyuLabel.OutLineColor = UnityEngine.Color.white;
                        LbfangyuLabel.OutLineSize = 0;
                        LbgongnengLabel.OutLineColor = UnityEngine.Color.white;
                        LbgongnengLabel.OutLineSize = 0;
                        break;

                    default:
                        break;

                }
            }
        }
    }


    /// <summary>
    /// Rewrites the shared labels for a gem: the name with its level, the type label and text, and
    /// the equip positions in LbLimitLvDes. It also hides the price and description and lifts both
    /// buttons to y 80. It is called last for gem IDs, so it overrides the general prop fields.
    /// </summary>
    private void ShowGemOtherInfo(GemConfigItem cfg, IProp data)
    {


        if (cfg != null)
        {
            // A name with GemLevel 3 gives the name, two spaces and "Lv3"; the name colour is set
            // to white.
            LbName.text = cfg.Name + "  " +  "Lv" + cfg.GemLevel + string.Empty;
            LbName.color = UnityEngine.Color.white;
        }


        Btn1.transform.localPosition = new Vector3(-80, 80l, 0f);
        Btn2.transform.localPosition = new Vector3(80l, 80l, 0f);
        LbtypeGameObject.transform.localPosition = new Vector3(-64.5f, 205, -5);
        LbtypeGameObject.GetComponent<UILabel>().text = "[41230a]道具種類";
        LbtypeGameObject.GetComponent<UILabel>().OutLineColor = UnityEngine.Color.white;
        LbtypeGameObject.GetComponent<UILabel>().OutLineSize = 0;


        LbtypeDes.gameObject.transform.localPosition = new Vector3(14.82964f, 204.8f, -5f);
        LbtypeDes.text = "[41230a]宝石";
        LbtypeDes.OutLineColor = UnityEngine.Color.white;
        LbtypeDes.OutLineSize = 0;

        GoldValue.gameObject.SetActive(false);
        LbGold.gameObject.SetActive(false);
        LbDes.gameObject.SetActive(false);
        LbLimitLv.text = "[41230a]適用部位";
        LbLimitLv.OutLineSize = 0;
        LbLimitLv.OutLineColor = UnityEngine.Color.white;



        string lbstr = string.Empty;
        // Looks up a second config by cfg.GemId and reads that config's position list, not the one
        // on cfg itself.
        GemConfigItem gemConfigItem = ConfigManager.GetConfig<GemConfigItem>(cfg.GemId);

        // Six or more positions are shown as one word. Fewer list each position name followed by
        // two spaces, e.g. two positions give both names, each with its trailing spaces.
        if (gemConfigItem.GemPosList.Count >= 6)
        {
            lbstr = "全身";
        }
        else
        {
            foreach (GemConfigItem.GemPosType temp in gemConfigItem.GemPosList)
            {

                lbstr = lbstr + GemCommon.ShowGemPosName(temp) + "  ";

            }

        }
        // Saves the original text once, before the first overwrite, so InitControls can restore it
        // for later non-gem props.
        if (m_limitLvDesText == null) m_limitLvDesText = LbLimitLvDes.text;
        LbLimitLvDes.text = "[299100]"+lbstr;
        LbLimitLvDes.OutLineColor = UnityEngine.Color.white;
        LbLimitLvDes.OutLineSize = 0;
    }
}
