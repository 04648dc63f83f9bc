/*
 * Shows a building's popup in one of two modes, an info page and an upgrade page.
 * BuildPanel.InitBuild stores the type and calls OnInitBuild. OnInitBuild reads the building's
 * saved level and loads the config keyed "<type id>_<level>" into m_cfg. ShowInfo then fills
 * either the info page (SetInfoShow) or the upgrade page (SetUpShow) from m_cfg and the next
 * level's config, and starts ShowTitleIconDes to load the icon. The upgrade button sends a request
 * through NetworkManager. Its reply updates PlayerData, rebuilds the panel in upgrade mode, spawns
 * UpPrefab on the building in the town scene and closes the panel.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;


public class BuildInfoPanel : BuildPanel
{
    public UILabel Lbcurlv;
    public UILabel Lbcurlvdes;
    public UILabel Lbnextlv;
    public UILabel Lbnextlvdes;
    public UILabel Lbgoldcost;

    public UISprite Sptitle;
    public UITexture Imgicon;

    public UILabel LbName;

    /// <summary>
    /// Saved level of this building, read in OnInitBuild. It keys m_cfg, drives the camp value 20 +
    /// 2 × level, and keys the icon lookup in ShowTitleIconDes.
    /// </summary>
    int m_curlv;

    /// <summary>
    /// Config of the current level. OnInitBuild loads it before ShowInfo runs, and both pages read
    /// its stats and subtract it from the next level's config to get the shown deltas.
    /// </summary>
    private BuildingConfigItem m_cfg;
    #region 插入

    /// <summary>
    /// SetInfoShow activates the child of this container named by the numeric building type id, so
    /// each type needs a child with exactly that name.
    /// </summary>
    public GameObject DesGo;       //情报
    /// <summary>
    /// Container of the upgrade page, searched the same way by SetUpShow.
    /// </summary>
    public GameObject LevelGo;

    public UIImageLabel  Lv;
    public UISprite Spr_name;

  #region 介绍文字    
    /// <summary>
    /// SetInfoShow fills these by fixed index, so inspector order matters. For example, Lab_castle
    /// takes Hp, AtkMax and AtkX in 0 to 2 and the quoted description in 3, while Lab_gold and
    /// Lab_food take Hp, output × 3600 and the cap in 0 to 2.
    /// </summary>
    public UILabel[] Lab_castle;
    public UILabel[] Lab_camp;
    public UILabel[] Lab_gold;
    public UILabel[] Lab_food;
    public UILabel[] Lab_wall;
    public UILabel[] Lab_mail;
    public UILabel[] Lab_league;
    public UILabel[] Lab_qianli;
    #endregion
  #region 升级面板

    /// <summary>
    /// Upgrade labels by fixed index: 0 is the heading, 1 to 3 current values, 4 to 6 next-level
    /// deltas, 7 the reason text when upgrading is not possible, and 8 and 9 the money and food
    /// costs. Lab_camp2 is shorter: value at 1, delta at 2, reason at 3, costs at 4 and 5. The
    /// grandparent of element 0 must have children named "0" and "1".
    /// </summary>
    public UILabel[] Lab_castle2;
    public UILabel[] Lab_camp2;
    public UILabel[] Lab_gold2;
    public UILabel[] Lab_food2;
    public UILabel[] Lab_wall2;
    /// <summary>
    /// Upgrade button sprite. SetUpShow greys it and disables its collider together, so a greyed
    /// button takes no clicks, and the camp branch reads Greyed back to pick its text.
    /// </summary>
    public UISprite Brt;
  #endregion
  
    /// <summary>
    /// Cached in Awake and used for the league request; the other requests look NetworkManager up
    /// again.
    /// </summary>
    private NetworkManager m_net;

    /// <summary>
    /// Activated only when the player's VIP level gives a positive gold or wine bonus on the
    /// matching production building's info page.
    /// </summary>
    public VIPIcon M_VIPIcon;
    /// <summary>
    /// The camp info page calls Show(0) on this, and the camp upgrade page calls Show(1) on
    /// Info_camp2.
    /// </summary>
    public Building_info Info_camp;
    public Building_info Info_camp2;
    /// <summary>
    /// Both entries are hidden when the mail building's info page opens.
    /// </summary>
    public GameObject[] Temp_Email;
    /// <summary>
    /// Level display, hidden for the Huodong type and on the league page when the player has no
    /// league.
    /// </summary>
    public GameObject GB_lv;
    /// <summary>
    /// Instantiated under the building's scene object after a successful upgrade of the wall,
    /// castle, camp, gold or food building.
    /// </summary>
    public GameObject UpPrefab;
   #endregion
    public void Awake()  
	{
		// Cached here because SetInfoShow uses this instance for the league request without
		// looking it up.
		m_net = AppRoot.GetInstance<NetworkManager>();
	}
    /// <summary>
    /// Runs on every InitBuild and again from OnBuildingUpgrade, so the level and config are always
    /// reloaded here rather than kept from an earlier opening.
    /// </summary>
    protected override void OnInitBuild(EmBuildType buildtype, bool isupgrade)
    {
        base.OnInitBuild(buildtype, isupgrade);

		m_curlv = LocalStoreData.SBuilding.GetBuildingLevel(ID.ToString());
		Lv.Text = m_curlv.ToString();
        // Config key is "<type id>_<level>"; e.g. id 105001 at level 4 gives "105001_4". m_cfg
        // must be set here before ShowInfo, because both pages read it.
        string id = ID + "_" + m_curlv;
		m_cfg = ConfigManager.GetConfig<BuildingConfigItem>(id);

		// Only the five upgradable types request resource info, and the other listed types skip
		// it. Any unlisted type throws here, before ShowInfo runs, so no page is filled.
		switch (BuildType)
		{
			case EmBuildType.Castle:
            case EmBuildType.Camp:
            case EmBuildType.GoldMaker:
            case EmBuildType.FoodMaker:
            case EmBuildType.Wall:
			     NetworkManager net = AppRoot.GetInstance<NetworkManager>();
				 // The reply arrives later in OnGetBuildInfoRes; ShowInfo below does not wait for
				 // it.
				 StartCoroutine(net.GetBuildInfoRequire((int)BuildType, OnGetBuildInfoRes));
				break;
            case EmBuildType.Bar:
                break;
            case EmBuildType.Shop:
                break;
            case EmBuildType.PvP:
                break;
            case EmBuildType.Mail:
                break;
            case EmBuildType.League:
                break;
            case EmBuildType.Huodong:
                break;
            case EmBuildType.Strenth:
                break;
            default:
				throw new ArgumentOutOfRangeException();
		}
        ShowInfo(isupgrade);
    }

    void OnGetBuildInfoRes(BuildingRes obj)
    {
        var buildres = obj.buildResources;
        float value,max;

        if (buildres.food > 0)
        {
            value = buildres.food;
            max = m_cfg.FoodMax;
        }
        else
        {
            value = buildres.gold;
            max = m_cfg.GoldMax;
        }
    }
   #region 新建UI代码
   
   
	 

    /// <summary>
    /// 显示UI信息
    /// </summary>
    private void ShowInfo(bool isupgrade)
    {
        Spr_name.spriteName = "name_" + ((int)BuildType).ToString();

        // Upgrade mode hides the info container and builds the upgrade page; info mode builds the
        // info page and hides the upgrade container. In both modes the icon coroutine starts after
        // the page text is set.
        if (isupgrade)
        {
            DesGo.SetActive(false);
            SetUpShow();
            StartCoroutine(ShowTitleIconDes());
        }
        else
        {
            SetInfoShow();
            LevelGo.SetActive(false);
            StartCoroutine(ShowTitleIconDes());
        }
    }
    /// <summary>
    /// 升级
    /// </summary>
    private void SetUpShow()
    {
        // The upgrade page is the child of LevelGo named by the numeric type id. A type without
        // such a child gets no upgrade content, only the title and icon.
        LevelGo.SetActive(true);
        string id = ((int)BuildType).ToString();
        Transform m_go = LevelGo.transform.FindChild(id);
        if (m_go != null)
        {
            m_go.gameObject.SetActive(true);
            // The next config is null when no entry exists for level + 1; e.g. level 10 looks up
            // "<id>_11". The branches below then show +0 deltas and the localized top-level texts.
            int buildinglevel = m_curlv;
            string buildid = ID + "_" + buildinglevel;
            string buildnextid = ID + "_" + (buildinglevel + 1);
            BuildingConfigItem buildinglv;
            BuildingConfigItem buildingnextlv;

            buildinglv = ConfigManager.GetConfig<BuildingConfigItem>(buildid);
            buildingnextlv = ConfigManager.GetConfig<BuildingConfigItem>(buildnextid);
            if (BuildType == EmBuildType.Castle)//主城
            {
                // The button state comes from the saved level read again with a fixed id, not from
                // m_curlv. It is disabled when no next-level config exists or the player's level
                // is below its CanUpLv; e.g. CanUpLv 12 with player level 11 disables it.
                int buildingcastlelv = LocalStoreData.SBuilding.GetBuildingLevel(101001.ToString());
                BuildingConfigItem castlenext = ConfigManager.GetConfig<BuildingConfigItem>(101001 + "_" + (buildingcastlelv + 1));
                if (castlenext == null || castlenext.CanUpLv > PlayerData.Lv)
                {
                    Brt.Greyed = true;
                    Brt.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    Brt.Greyed = false;
                    Brt.GetComponent<Collider>().enabled = true;
                }

                // Child "0" holds the reason text and child "1" the costs; each branch below
                // leaves exactly one of them active.
                GameObject no = Lab_castle2[0].transform.parent.parent.FindChild("0").gameObject;
                GameObject yes = Lab_castle2[0].transform.parent.parent.FindChild("1").gameObject;
                Lab_castle2[1].text = m_cfg.Hp.ToString();
                // AtkMax and AtkX are truncated to int for display.
                Lab_castle2[2].text = ((int)m_cfg.AtkMax).ToString();
                Lab_castle2[3].text = ((int)m_cfg.AtkX).ToString();
                if (buildingnextlv == null)
                {
                    Lab_castle2[4].text = "+0";
                    Lab_castle2[5].text = "+0";
                    Lab_castle2[6].text = "+0";
                    Lab_castle2[0].text = "" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_3") + "";
                    no.SetActive(true);
                    yes.SetActive(false);
                    Lab_castle2[7].text = "" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_4") + "";
                }
                else
                {
                    // Deltas are next minus current, e.g. Hp 1000 to 1200 shows "+200". The attack
                    // values are subtracted before truncating.
                    Lab_castle2[4].text = "+" + (buildingnextlv.Hp - m_cfg.Hp);
                    Lab_castle2[5].text = "+" + (int)(buildingnextlv.AtkMax - m_cfg.AtkMax);
                    Lab_castle2[6].text = "+" + (int)(buildingnextlv.AtkX - m_cfg.AtkX);
                    Lab_castle2[0].text = "次のレベルの増益効果一覧";
                    // The costs shown come from the current level's config, not the next one's, so
                    // the price is stored on the level being upgraded from.
                    if (PlayerData.Lv >= buildingnextlv.CanUpLv)
                    {
                        no.SetActive(false);
                        yes.SetActive(true);
                        Lab_castle2[8].text = buildinglv.CostMoney.ToString();
                        Lab_castle2[9].text = buildinglv.CostFood.ToString();

                    }
                    else
                    {
                        no.SetActive(true);
                        yes.SetActive(false);
                        Lab_castle2[7].text = "主人公レベルがLv" + buildingnextlv.CanUpLv + "必要";

                    }
                }
            }
            else if (BuildType == EmBuildType.Camp)//兵营
            {
                int buildingcamplv = LocalStoreData.SBuilding.GetBuildingLevel(103001.ToString());
                BuildingConfigItem campnext = ConfigManager.GetConfig<BuildingConfigItem>(103001 + "_" + (buildingcamplv + 1));
                // Same button rule as the castle branch, using the camp's fixed id.
                if (campnext == null || campnext.CanUpLv > PlayerData.Lv)
                {
                    Brt.Greyed = true;
                    Brt.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    Brt.Greyed = false;
                    Brt.GetComponent<Collider>().enabled = true;
                }
                Info_camp2.Show(1);

                GameObject no = Lab_camp2[0].transform.parent.parent.FindChild("0").gameObject;
                GameObject yes = Lab_camp2[0].transform.parent.parent.FindChild("1").gameObject;
                // This value is not read from config: it is 20 plus 2 per level, e.g. level 3
                // shows 26, so the next-level delta is always +2.
                Lab_camp2[1].text = (20 + 2 * m_curlv).ToString();
                if (buildingnextlv == null)
                {
                    Lab_camp2[2].text = "+0";
                    Lab_camp2[0].text = "" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_10") + "";
                    no.SetActive(true);
                    yes.SetActive(false);
                    Lab_camp2[3].text = "" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_11") + "";

                }
                else if(Brt.Greyed)
                {
                     Lab_camp2[2].text = "+2";
                     Lab_camp2[0].text = "" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_13") + "";
                     no.SetActive(true);
                     yes.SetActive(false);  
					 // [FF0000]…[-] is NGUI colour markup, so the required level shows in red
					 // between two localized parts.
					 Lab_camp2[3].text = "" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_14") + "[FF0000]" + buildingnextlv.CanUpLv + "[-]" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_15") + "";
                }   
                else
                {                                                                                                                                                                                               
                    Lab_camp2[2].text = "+2";
                    Lab_camp2[0].text = "次のレベルの増益効果一覧";
                    no.SetActive(false);
                    yes.SetActive(true);
                    Lab_camp2[4].text = buildinglv.CostMoney.ToString();
                    Lab_camp2[5].text = buildinglv.CostFood.ToString();

                }
            }
            else if (BuildType == EmBuildType.GoldMaker)//资源界面(铜)
            {
                int buildinggoldlv = LocalStoreData.SBuilding.GetBuildingLevel(105001.ToString());
                BuildingConfigItem goldnext = ConfigManager.GetConfig<BuildingConfigItem>(105001 + "_" + (buildinggoldlv + 1));
                if (goldnext == null || goldnext.CanUpLv > PlayerData.Lv)
                {
                    Brt.Greyed = true;
                    Brt.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    Brt.Greyed = false;
                    Brt.GetComponent<Collider>().enabled = true;
                }

                GameObject no = Lab_gold2[0].transform.parent.parent.FindChild("0").gameObject;
                GameObject yes = Lab_gold2[0].transform.parent.parent.FindChild("1").gameObject;
                Lab_gold2[1].text = m_cfg.Hp.ToString();
                // Output is GoldAdd × 3600 truncated, e.g. 0.5 shows 1800. The delta below
                // multiplies the difference before truncating.
                Lab_gold2[2].text = ((int)(m_cfg.GoldAdd * 3600)).ToString();
                Lab_gold2[3].text = m_cfg.GoldMax.ToString();
                if (buildingnextlv == null)
                {
                    Lab_gold2[4].text = "+0";
                    Lab_gold2[5].text = "+0";
                    Lab_gold2[6].text = "+0";
                    Lab_gold2[0].text = "" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_19") + "";
                    no.SetActive(true);
                    yes.SetActive(false);
                    Lab_gold2[7].text = "" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_20") + "";
                }
                else
                {
                    Lab_gold2[4].text = "+" + (buildingnextlv.Hp - m_cfg.Hp);
                    Lab_gold2[5].text = "+" + (int)((buildingnextlv.GoldAdd - m_cfg.GoldAdd) * 3600);
                    Lab_gold2[6].text = "+" + (buildingnextlv.GoldMax - m_cfg.GoldMax);
                    Lab_gold2[0].text = "次のレベルの増益効果一覧";
                    if (PlayerData.Lv >= buildingnextlv.CanUpLv)
                    {
                        no.SetActive(false);
                        yes.SetActive(true);
                        Lab_gold2[8].text = buildinglv.CostMoney.ToString();
                        Lab_gold2[9].text = buildinglv.CostFood.ToString();

                    }
                    else
                    {
                        no.SetActive(true);
                        yes.SetActive(false);
                        Lab_gold2[7].text = ""+LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_23")+"[FF0000]" + buildingnextlv.CanUpLv + "[-]"+LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_24")+"";

                    }
                }
            }
            else if (BuildType == EmBuildType.FoodMaker)//粮食资源(酒)
            {
                int buildingfoodlv = LocalStoreData.SBuilding.GetBuildingLevel(106001.ToString());
                BuildingConfigItem foodnext = ConfigManager.GetConfig<BuildingConfigItem>(106001 + "_" + (buildingfoodlv + 1));
                if (foodnext == null || foodnext.CanUpLv > PlayerData.Lv)
                {
                    Brt.Greyed = true;
                    Brt.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    Brt.Greyed = false;
                    Brt.GetComponent<Collider>().enabled = true;
                }
                GameObject no =Lab_food2[0].transform.parent.parent.FindChild("0").gameObject;
                GameObject yes = Lab_food2[0].transform.parent.parent.FindChild("1").gameObject;
                Lab_food2[1].text =  m_cfg.Hp.ToString();
                // Same layout as the gold branch, using FoodAdd and FoodMax.
                Lab_food2[2].text = ((int)(m_cfg.FoodAdd*3600)).ToString();
                Lab_food2[3].text = m_cfg.FoodMax.ToString();
                if (buildingnextlv == null)
                {
                    Lab_food2[4].text = "+0";
                    Lab_food2[5].text = "+0";
                    Lab_food2[6].text = "+0";
                    Lab_food2[0].text = ""+LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_26")+"";
                    no.SetActive(true);
                    yes.SetActive(false);
                    Lab_food2[7].text = ""+LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_27")+"";
                }
                else
                {
                    Lab_food2[4].text = "+" + (buildingnextlv.Hp - m_cfg.Hp);
                    Lab_food2[5].text = "+" + (int)((buildingnextlv.FoodAdd - m_cfg.FoodAdd) * 3600);
                    Lab_food2[6].text = "+" + (buildingnextlv.FoodMax - m_cfg.FoodMax);
                    Lab_food2[0].text = "次のレベルの増益効果一覧";
                    if (PlayerData.Lv >= buildingnextlv.CanUpLv)
                    {
                        no.SetActive(false);
                        yes.SetActive(true);
                        Lab_food2[8].text = buildinglv.CostMoney.ToString();
                        Lab_food2[9].text = buildinglv.CostFood.ToString();

                    }
                    else
                    {
                        no.SetActive(true);
                        yes.SetActive(false);
                        Lab_food2[7].text = ""+LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_30")+"[FF0000]" + buildingnextlv.CanUpLv + "[-]"+LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_31")+"";

                    }
                }
            }
            else if (BuildType == EmBuildType.Wall)//城墙
            {
                int buildingwalllv = LocalStoreData.SBuilding.GetBuildingLevel(107001.ToString());
                BuildingConfigItem wallnext = ConfigManager.GetConfig<BuildingConfigItem>(107001 + "_" + (buildingwalllv + 1));
                if (wallnext == null || wallnext.CanUpLv > PlayerData.Lv)
                {
                    Brt.Greyed = true;
                    Brt.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    Brt.Greyed = false;
                    Brt.GetComponent<Collider>().enabled = true;
                }

                GameObject no =Lab_wall2[0].transform.parent.parent.FindChild("0").gameObject;
                GameObject yes = Lab_wall2[0].transform.parent.parent.FindChild("1").gameObject;
                Lab_wall2[1].text =  m_cfg.Hp.ToString();
                Lab_wall2[2].text = m_cfg.DefNum.ToString();                   //城墙防御数量
                // AtkJiacheng is shown with a percent sign, and its delta below keeps the sign.
                Lab_wall2[3].text = m_cfg.AtkJiacheng + "%";
                if (buildingnextlv == null)
                {
                    Lab_wall2[4].text = "+0";
                    // At the top level the defence delta is left blank instead of +0.
                    Lab_wall2[5].text = "";
                    Lab_wall2[6].text = "+0%";
                    Lab_wall2[0].text = "" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_33") + "";
                    no.SetActive(true);
                    yes.SetActive(false);
                    Lab_wall2[7].text = "" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_34") + "";
                }
                else
                {
                    Lab_wall2[4].text = "+" + (buildingnextlv.Hp - m_cfg.Hp);
                    Lab_wall2[5].text = "+" + (buildingnextlv.DefNum - m_cfg.DefNum);
                    Lab_wall2[6].text = "+" + (buildingnextlv.AtkJiacheng - m_cfg.AtkJiacheng) + "%";
                    Lab_wall2[0].text = LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_36");
                    if (PlayerData.Lv >= buildingnextlv.CanUpLv)
                    {
                        no.SetActive(false);
                        yes.SetActive(true);
                        Lab_wall2[8].text = buildinglv.CostMoney.ToString();
                        Lab_wall2[9].text = buildinglv.CostFood.ToString();

                    }
                    else
                    {
                        no.SetActive(true);
                        yes.SetActive(false);
                        Lab_wall2[7].text = "主人公レベルが[FF0000]" + buildingnextlv.CanUpLv + "[-]必要";

                    }


                }
            }
        }
    }
    /// <summary>
    /// 情报
    /// </summary>
    private void SetInfoShow()
    {
        // The info page is the child of DesGo named by the numeric type id, and the same id string
        // then picks which labels to fill. Ids without a branch below only get their child
        // activated.
        DesGo.SetActive(true);
        string id = ((int)BuildType).ToString();
        Transform m_go = DesGo.transform.FindChild(id);
        if (m_go != null)
        {

            m_go.gameObject.SetActive(true);

            if (id == "101001")//主城信息面板
            {

                Lab_castle[0].text =  m_cfg.Hp.ToString();
                Lab_castle[1].text = ((int)m_cfg.AtkMax).ToString();
                Lab_castle[2].text = ((int)m_cfg.AtkX).ToString();
                Lab_castle[3].text = "「" + m_cfg.Des + "。」";
            }
            else if (id == "103001")//兵营 
            {
                // Same formula as the upgrade page, e.g. level 5 shows 30.
                Lab_camp[0].text =  (20 + 2 * m_curlv).ToString();
                Lab_camp[1].text = "「" + m_cfg.Des + "」";
                Info_camp.Show(0);
            }
            else if (id == "105001")// 铜币生产建筑
            {
                // VIP config is keyed by the player's VIP level. With a positive gold bonus, the
                // first three labels are left-aligned at fixed positions, lose their outline and
                // turn green, and the output gets a red bonus suffix.
                VipDataConfigItem vipInfo = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
                if (vipInfo != null&&vipInfo.Per_addGold>0)
                {
                    M_VIPIcon.gameObject.SetActive(true);
                    M_VIPIcon.Show(PlayerData.VipLevel, vipInfo.Per_addGold);
                    Lab_gold[0].pivot = UIWidget.Pivot.Left;
                    Lab_gold[1].pivot = UIWidget.Pivot.Left;
                    Lab_gold[2].pivot = UIWidget.Pivot.Left;
                    Lab_gold[0].transform.localPosition = new Vector3(170, 110, -5);
                    Lab_gold[1].transform.localPosition = new Vector3(170, 63, -5);
                    Lab_gold[2].transform.localPosition = new Vector3(170, 10, -5);
                    for (int i = 0; i < 3; i++)
                    {
                        Lab_gold[i].EftOutline = false;
                        Lab_gold[i].color = Color.green;
                    }

                    // The bonus is base output × percentage / 100, truncated. E.g. base 1800 with
                    // Per_addGold 10 gives 180, shown as 1800(+180) with the bonus in red.
                    int n = (int)((m_cfg.GoldAdd * 3600) * vipInfo.Per_addGold / 100f);
                    Lab_gold[1].text = ((int)(m_cfg.GoldAdd * 3600)) + "[FF0000](+" + n + ")[-]";
                }
                else
                {
                    Lab_gold[1].text = ((int)(m_cfg.GoldAdd * 3600)) + "";
                }
                
                Lab_gold[0].text = m_cfg.Hp.ToString();                             //生命值
                Lab_gold[2].text = m_cfg.GoldMax.ToString();
                Lab_gold[3].text = "「" + m_cfg.Des + "」";
            }
            else if (id == "106001")// 粮食生产建筑
            {
                // Same as the gold branch, using the wine bonus and FoodAdd.
                VipDataConfigItem vipInfo = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
                if (vipInfo != null&&vipInfo.Per_addWine>0)
                {
                    M_VIPIcon.gameObject.SetActive(true);
                    M_VIPIcon.Show(PlayerData.VipLevel, vipInfo.Per_addWine);
                    Lab_food[0].pivot = UIWidget.Pivot.Left;
                    Lab_food[1].pivot = UIWidget.Pivot.Left;
                    Lab_food[2].pivot = UIWidget.Pivot.Left;
                    Lab_food[0].transform.localPosition = new Vector3(170, 110, -5);
                    Lab_food[1].transform.localPosition = new Vector3(170, 63, -5);
                    Lab_food[2].transform.localPosition = new Vector3(170, 10, -5);
                    for (int i = 0; i < 3; i++)
                    {
                        Lab_food[i].EftOutline = false;
                        Lab_food[i].color = Color.green;
                    }
                    int n = (int)((m_cfg.FoodAdd * 3600) * vipInfo.Per_addWine / 100f);
                    Lab_food[1].text = ((int)(m_cfg.FoodAdd * 3600)) + "[FF0000](+" + n + ")[-]";
                }
                else
                {
                    Lab_food[1].text = ((int)(m_cfg.FoodAdd * 3600))+"";
                }
                Lab_food[0].text = m_cfg.Hp.ToString();
                Lab_food[2].text = m_cfg.FoodMax.ToString();
                Lab_food[3].text = "「" + m_cfg.Des + "」";
            }
            else if (id == "107001")//城墙
            {
                Lab_wall[0].text = m_cfg.Hp.ToString();
                Lab_wall[1].text = m_cfg.DefNum.ToString();
                Lab_wall[2].text = m_cfg.AtkJiacheng + "%";
                Lab_wall[3].text = "「" + m_cfg.Des + "」";
            }
            else if (id == "111001")//邮箱
            {
                Temp_Email[0].SetActive(false);
                Temp_Email[1].SetActive(false);
                // The mail figure is a fixed 50, not read from config.
                Lab_mail[0].text = 50 + "";//最大值
                Lab_mail[1].text ="「" + m_cfg.Des + "」";
            }
            else if (id == "112001")//联盟
            {
                // A player counts as in a league when league_name differs from the empty string; a
                // null name also passes this test.
                if (PlayerData.RoleData.league_name != string.Empty)
                {
                    // League data is fetched only while PlayerData.M_league is null. The callback
                    // caches it and fills the member cap when the reply arrives, and later
                    // openings read the cached level directly.
                    if (PlayerData.M_league == null)
                    {
                        StartCoroutine(m_net.GetLeagueInfo(OnGetGetLeagueInfoRes));
                    }
                    else
                    {
                        // Member cap comes from the league config for the cached league's level.
                        LeagueConfigItem leagueInfo = ConfigManager.GetConfig<LeagueConfigItem>(PlayerData.M_league.level);
                        Lab_league[0].text = leagueInfo.Max_Members.ToString();//联盟成员上限
                    }
                }
                else
                {
                    Lab_league[0].text = "" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_39") + "";//联盟成员上限
                }

                Lab_league[1].text = "「" + m_cfg.Des + "」";
                // Level display is hidden for players with no league.
                if (PlayerData.RoleData.league_name == string.Empty)
                {
                    GB_lv.SetActive(false);//等级
                }
               
            }
            else if (id == "113001")//擂台
            {
                // These labels use only fixed and localized text, no building config.
                Lab_qianli[0].text = "1"+LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_40")+"/"+LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_41")+"";
                Lab_qianli[1].text = "2"+LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_42")+"/" + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_43") + "";
                Lab_qianli[2].text = "「ここでは、毎日イベントがあるそうです。毎日きて挑戦してみてください。」";
            }
        }

    }
    #endregion
    /// <summary>
    /// Caches the reply so the next league page skips the request, then fills the member cap the
    /// same way as the cached path.
    /// </summary>
    private void OnGetGetLeagueInfoRes(LeagueInfoRes obj)
    {
        PlayerData.M_league = obj.league;
        LeagueConfigItem leagueInfo = ConfigManager.GetConfig<LeagueConfigItem>(PlayerData.M_league.level);
        Lab_league[0].text = leagueInfo.Max_Members.ToString();//联盟成员上限
    }

    /// <summary>
    /// Coroutine started by ShowInfo. It sets the title sprite, hides the level display for
    /// Huodong, then loads the icon named in the current level's config and waits for it before
    /// assigning the texture.
    /// </summary>
    private IEnumerator ShowTitleIconDes()
    {
        Sptitle.spriteName = "title_" + (int)BuildType;

        if (BuildType == EmBuildType.Huodong)
        {
            GB_lv.SetActive(false);//等级
        }

        // Same key as m_cfg. With no config the icon is left as it was, and only the title is
        // resized.
        string buildId = ((int)BuildType) + "_" + m_curlv;
        BuildingConfigItem cfg = ConfigManager.GetConfig<BuildingConfigItem>(buildId);
        if (cfg != null)
        {
			Loader loader = new Loader(cfg.Icon, EmResType.BuildingImage,9999,ConfigManager.ResKey,false);
            // Waiting here means the texture is assigned only after loading completes; the page
            // text is already set by then.
            yield return StartCoroutine(loader.Load());
            Imgicon.mainTexture = loader.GetContent<Texture2D>();
            Imgicon.MakePixelPerfect();
        }
        // Runs after the icon load, so the title is resized last.
        Sptitle.MakePixelPerfect();
    }

    protected override void OnClose()
    {
        // BuildPanel.OnClose calls Gui.ShowMainUI before its own base close; ShowMainUI is then
        // called here as well.
        base.OnClose();
        ShowMainUI();
    }

    /// <summary>
    /// Camp and Bar switch to their own UI rather than closing, and the four other upgradable types
    /// close, as do the mail, league and activity buildings (info only). Any other type throws.
    /// </summary>
    internal void OnBackClick(GameObject sender)
    {
        switch (BuildType)
        {
            case EmBuildType.Camp:
                GameUIManager.Show(EmMainUIBtnFuncType.BuildCampUI);//兵营与武器
                break;
            case EmBuildType.Bar:
                GameUIManager.Show(EmMainUIBtnFuncType.BuildBarUI);//功勳
                break;
            case EmBuildType.Castle:
            case EmBuildType.GoldMaker:
            case EmBuildType.FoodMaker:
            case EmBuildType.Wall:
            case EmBuildType.Mail:
            case EmBuildType.League:
            case EmBuildType.Huodong:
                Close();
                break;
            // Shop, PvP, Strenth and any unlisted type reach this branch and throw, although
            // OnInitBuild accepts the first three.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Upgrade button handler. It only sends the request; all follow-up work happens in
    /// OnBuildingUpgrade when the reply arrives.
    /// </summary>
    internal void OnUpgradBtnClick(GameObject sender)
    {
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(net.BuildUpgradeRequire((int)BuildType, OnBuildingUpgrade));
    }
    /// <summary>
    /// New level from the last upgrade reply, passed to the town's WaitShowText.
    /// </summary>
    private int m_lv;
    /// <summary>
    /// Order matters: PlayerData is updated first so OnInitBuild re-reads the new level. Then the
    /// town refreshes its building picture and upgrade checks, the effect is spawned, the level
    /// text is queued and the panel closes.
    /// </summary>
    void OnBuildingUpgrade(BuildUpgradeRes obj)
    {
        m_lv = obj.build.build_level;
        PlayerData.UpgradeBuilding(obj);
        OnInitBuild(BuildType, true);

        // The town controller is looked up on the root object "/home"; the town steps here only
        // run when that component exists.
        TownControl town_Scene = GameObject.Find("/home").GetComponent<TownControl>();
        if (town_Scene != null)
        {
            town_Scene.WaibuSetBuildPic(obj);
            town_Scene.CheckBuildCanUp();
        }
        if (BuildType == EmBuildType.Wall)
        {
            // The effect is parented under the building object found by this path, then set to
            // scale one at its origin; each upgradable type has its own path.
            m_buildingWall = GameObject.Find("/home/Building/bd_wall");
            GameObject wall = GameObject.Instantiate(UpPrefab) as GameObject;
            wall.transform.parent = m_buildingWall.transform;
            wall.transform.localScale = Vector3.one;
            wall.transform.localPosition = Vector3.zero;
        }
        else if (BuildType == EmBuildType.Castle)
        {
            m_buildingCastal = GameObject.Find("/home/Building/bd_castal");
            GameObject castal = GameObject.Instantiate(UpPrefab) as GameObject;
            castal.transform.parent = m_buildingCastal.transform;                                                           //随便找个父物体把他放上去
            castal.transform.localScale = Vector3.one;
            castal.transform.localPosition = Vector3.zero;
        }
        else if (BuildType == EmBuildType.Camp)
        {
            m_buildingCamp = GameObject.Find("/home/Building/bd_camp");
            GameObject camp = GameObject.Instantiate(UpPrefab) as GameObject;
            camp.transform.parent = m_buildingCamp.transform;                                                           //随便找个父物体把他放上去
            camp.transform.localScale = Vector3.one;
            camp.transform.localPosition = Vector3.zero;
        }
        else if (BuildType == EmBuildType.GoldMaker)
        {
            m_buildingGood = GameObject.Find("/home/Building/bd_gold");
            GameObject gold = GameObject.Instantiate(UpPrefab) as GameObject;
            gold.transform.parent = m_buildingGood.transform;                                                           //随便找个父物体把他放上去
            gold.transform.localScale = Vector3.one;
            gold.transform.localPosition = Vector3.zero;
        }
        else if (BuildType == EmBuildType.FoodMaker)
        {
            m_buildingFood = GameObject.Find("/home/Building/bd_food");
            GameObject food = GameObject.Instantiate(UpPrefab) as GameObject;
            food.transform.parent = m_buildingFood.transform;                                                           //随便找个父物体把他放上去
            food.transform.localScale = Vector3.one;
            food.transform.localPosition = Vector3.zero;
        }

        if (town_Scene != null)
        {
            // Receives the new level from the reply rather than m_curlv.
            town_Scene.WaitShowText(BuildType, m_lv);
        }
        Close();
    }
   
    /// <summary>
    /// Scene objects of each building, found by path only when that building is upgraded.
    /// </summary>
    GameObject m_buildingGood;
    GameObject m_buildingFood;
    GameObject m_buildingWall;
    GameObject m_buildingCamp;
    GameObject m_buildingCastal;
   
}
