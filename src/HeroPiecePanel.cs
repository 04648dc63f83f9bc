/*
 * Shows the player's heroes by kingdom in four tabbed carousels, along with the selected hero's
 * details, its portrait, its skills and its progress toward being compounded from pieces. OnUIShow
 * starts InitData, which waits for game, hero and bag data and then calls ShowHeros. ShowHeros
 * builds a tab's entries the first time that tab is visited and centres the hero named by
 * ShowInfo. Selecting an entry goes through ShuaxinHeroInfo, which stores m_nowHeroId and
 * m_nowHeroIcon; the claim, skill-tip and special-skill handlers all read those two fields
 * afterwards. Claiming runs one network request at a time and then refreshes the panel. The
 * special-skill button loads the avatar, plays its big-skill effect through the effect camera, and
 * sets drag flags that OnAniEnd later clears.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HeroPiecePanel : PopUIPanel
{
    /// <summary>
    /// Cached guide object named "SoftBoot_bar_tujian" under this panel. It is looked up lazily by
    /// FindChild when null, is shown only while the selected unowned hero has enough pieces, and is
    /// destroyed after a successful compound.
    /// </summary>
    private GameObject M_softTujian;

    //右侧详细信息框
    public GameObject Info_right;

    //英雄名
    public UILabel Lab_heroName;
    //职业图片
    public UISprite Spr_heroType;
    //职业简介
    public UILabel Lab_heroTypeDes;
    //职业简介
    public UILabel Lab_jianjie;
    //技能组
    public UISprite[] Spr_skills;
    //无双请按钮
    public UISprite Spr_wushuang;

    //模型
    public UITexture[] M_texture;
    /// <summary>
    /// Index of the M_texture slot that currently shows the portrait, always 0 or 1. ShuaxinTexture
    /// flips it on every animated change.
    /// </summary>
    private int m_nowTex = 0;

    //领取按钮
    public Transform Btn_lingqu;

    public UILabel Lab_zizhi;

    public UILabel Lab_shecheng;



    //子版面
    public UIGrid[] M_grid;

    private NetworkManager m_net;

    public GameObject M_Prefab;

    /// <summary>
    /// One flag per tab, indexed by m_country. ShowHeros sets it the first time it builds a tab's
    /// entries, so later visits to that tab only refresh the details and never add the entries
    /// again.
    /// </summary>
    public bool[] IsClick;

    /// <summary>
    /// Function UI to reopen when the panel closes. Awake sets it to MainUI and ShowInfo overwrites
    /// it.
    /// </summary>
    private EmMainUIBtnFuncType m_functype;

    private string m_initHeroId;
    /// <summary>
    /// While true, OnOperationSelect ignores checkbox events. ShowInfo sets it and Yanchi clears it
    /// 0.1 s later.
    /// </summary>
    private bool m_isTiaozhuan;

    public UICheckbox[] M_uicheckBox;

    public UISprite Spr_pieceBar;

    /// <summary>
    /// Id of the hero whose details are shown. OnClickPiece, OnClickHeroSkill and Bofangdonghua all
    /// act on this id.
    /// </summary>
    private string m_nowHeroId;
    private UISprite m_nowHeroIcon;

    public HeroPieceLeftOndrag HeroLeftDrag;
    public HeroPieceRightOndrag HeroRightDrag;

    /// <summary>
    /// Guards ComposePiece so that a second tap cannot start a second compound request while one is
    /// in flight.
    /// </summary>
    private bool m_netting;

    //showAvatar
    private int m_country = 0;
    /// <summary>
    /// One left-hand tab control per kingdom. CheckLeftPos moves all of them together.
    /// </summary>
    public HeroPieceLeft[] Hpl;
    public AvatarCreator Avatar;
    /// <summary>
    /// True while ShowAvatar is building a model, so overlapping calls wait their turn instead of
    /// creating models at the same time.
    /// </summary>
    private bool m_creating;
    static readonly int[] HeroArr = new int[] { 0, 10, 30, 110, 180, 350 };
    //初始化
    public void ShowInfo(EmMainUIBtnFuncType ft, string heroId)
    {
        m_initHeroId = heroId;
        m_functype = ft;
        ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(heroId);
        // Maps the config's Kingdom value to a tab index: 1→1, 2→0, 3→2, 4→3. Any other value
        // leaves m_country at its current value, which is 0 after Awake. ShowHeros applies the
        // reverse mapping.
        switch ((int)config.Kingdom)
        {
            case 1:
                m_country = 1;
                break;
            case 2:
                m_country = 0;
                break;
            case 3:
                m_country = 2;
                break;
            case 4:
                m_country = 3;
                break;
            default:
                break;
        }

        // Checkbox 0 is the default tab, so it is unchecked when another tab must start checked.
        // Without this, two tabs would start checked.
        if (m_country != 0)
        {
            M_uicheckBox[0].startsChecked = false;
        }

        M_uicheckBox[m_country].startsChecked = true;
        m_isTiaozhuan = true;
        // Any checkbox callbacks that fire while the start states settle land within this 0.1 s
        // window and are dropped, so they cannot rebuild a tab before InitData does.
        StartCoroutine(Yanchi(0.1f));
    }
    IEnumerator Yanchi(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        m_isTiaozhuan = false;
    }

    internal void OnOperationSelect(UICheckbox sender)
    {
        if (m_isTiaozhuan)
        {
            return;
        }
        // Only the checkbox being checked acts; the one being unchecked in the same switch is
        // ignored. A name other than "0" to "3" keeps the current tab but still redraws it.
        if (sender.isChecked)
        {
            switch (sender.name)
            {
                case "0":
                    m_country = 0;
                    break;
                case "1":
                    m_country = 1;
                    break;
                case "2":
                    m_country = 2;
                    break;
                case "3":
                    m_country = 3;
                    break;
                default:
                    break;
            }
            ShowHeros();
        }
    }

    protected override void OnClose()
    {
        // Re-evaluates the compound red point before leaving, since pieces or heroes may have
        // changed here. The stored function UI is then shown again.
        var redPointManager = AppRoot.GetInstance<RedPointManager>();
        redPointManager.CheckHeroCanCompound();

        GameUIManager.Show(m_functype);
        
        
        base.OnClose();
    }

    internal override void Awake()
    {
        base.Awake();
        // Resets the per-open state. ShowInfo runs after the show and may replace these values.
        m_initHeroId = string.Empty;
        m_functype = EmMainUIBtnFuncType.MainUI;
        m_country = 0;
        m_net = AppRoot.GetInstance<NetworkManager>();
    }

    public override void OnUIShow(object[] args)
    {
        base.OnUIShow(args);
        StartCoroutine(InitData());
    }

    IEnumerator InitData()
    {
        // Polls once per frame until the game is ready, then waits for the hero list and bag
        // props, because ShowHeros needs ownership and piece counts.
        while (!GameManager.GameReady)
        {
            yield return 1;
        }
        yield return StartCoroutine(PlayerData.WaitGetHero());
        yield return StartCoroutine(PlayerData.WaitGetBagProps());
        // ShowInfo, which names the hero to open on, is called right after the show returns: with
        // the data already in, the grid waits a frame for it.
        yield return 1;

        ShowHeros();
    }

    private void ShowHeros()
    {
        // Only the current kingdom's grid container stays active; the other three are hidden.
        for (int i = 0; i < 4; i++)
        {
            M_grid[i].transform.parent.gameObject.SetActive(i == m_country);
        }

        if (IsClick[m_country] == false)
        {
            IsClick[m_country] = true;
        }
        else
        {
            // Revisiting a built tab re-selects the entry at the page HeroPieceCountry tracks.
            // Entries are named by their index (see AddHero), so the page number is also the child
            // name.
            int nowPage = M_grid[m_country].GetComponent<HeroPieceCountry>().Now_page;

            HeroPieceRight hpr = ObjectHelp.GetChildComponent<HeroPieceRight>(M_grid[m_country].transform, nowPage.ToString());
            if (hpr != null)
            {
                string itemid = hpr.Data;
                ShuaxinHeroInfo(itemid, hpr.Spr_icon, -1, true);
            }


            


            return;
        }


        // Converts the tab index back to the config Kingdom value, for example tab 0 → Kingdom 2,
        // the inverse of the mapping in ShowInfo.
        int aaa = 0;
        switch (m_country)
        {
            case 0:
                aaa = 2;
                break;
            case 1:
                aaa = 1;
                break;
            case 2:
                aaa = 3;
                break;
            case 3:
                aaa = 4;
                break;
            default:
                break;
        }

        int index = 0;
        int initIndex = -1;
        ModelConfig mc = ConfigManager.GetConfigs<ModelConfig>();
        // An entry is listed only when its ID starts with "4200", its IsOpen is non-zero and its
        // kingdom matches. The two loops differ only in that the second records initIndex, the
        // position of m_initHeroId among the listed entries; initIndex stays -1 if that hero is
        // not listed in this tab.
        if (m_initHeroId == string.Empty)
        {
            foreach (ModelConfigItem item in mc.Datas)
            {
                if (item.ID.Substring(0, 4) == "4200")
                {
                    if (item.IsOpen == 0)
                    {
                        continue;
                    }

                    if ((int)item.Kingdom == aaa)
                    {
                        AddHero(item.ID, index);
                        index++;

                    }
                }
            }
        }
        else
        {
            foreach (ModelConfigItem item in mc.Datas)
            {
                if (item.ID.Substring(0, 4) == "4200")
                {
                    if (item.IsOpen == 0)
                    {
                        continue;
                    }

                    if ( (int)item.Kingdom == aaa)
                    {
                        if (m_initHeroId == item.ID)
                        {
                            initIndex = index;
                        }
                        AddHero(item.ID, index);
                        index++;

                    }
                }
            }
        }

        //添加完毕 更新grid 布局
        M_grid[m_country].Reposition();
        HeroPieceCountry hpc = M_grid[m_country].GetComponent<HeroPieceCountry>();
        //子物体个数
        hpc.ChildCount = M_grid[m_country].transform.childCount;

        // With an odd count the middle entry, floor(index/2), is the centre slot. Entries are
        // shifted in steps of 100 units per slot so that the wanted entry lands there.
        if (index % 2 == 1)
        {
            Transform tran;
            if (initIndex != -1)
            {
                // Example: 5 entries put the centre at slot 2. With initIndex 4, move = 2 − 4 =
                // −2, so every entry shifts 200 units left and entry 4 sits where entry 2 was.
                int move = Mathf.FloorToInt(index / 2f) - initIndex;
                hpc.Now_page = initIndex;
                tran = M_grid[m_country].transform.GetChild(initIndex);

                var trans = M_grid[m_country].transform;

                for (int i = 0; i < index; i++)
                {
                    trans.GetChild(i).localPosition += new Vector3(100 * move, 0, 0);
                }
            }
            else
            {
                // With no initial hero, the centre entry itself becomes the current page.
                hpc.Now_page = Mathf.FloorToInt(index / 2f);
                tran = M_grid[m_country].transform.GetChild(Mathf.FloorToInt(index / 2f));
            }


            // The selected entry is raised 20 units, its details are shown without animation, and
            // its highlight is turned on.
            tran.localPosition += new Vector3(0, 20, 0);

            var hpr = tran.GetComponent<HeroPieceRight>();
            ModelConfigItem mci = ConfigManager.GetConfig<ModelConfigItem>(hpr.Data);
            ShuaxinHeroInfo(mci.ID, hpr.Spr_icon, -1, true);
            hpr.Spr_select.enabled = true;
        }
        else
        {
            // With an even count there is no middle entry. Slot index/2 − 1 is used as the centre,
            // and every entry also shifts 50 units right. With 0 entries, Now_page becomes −1 and
            // nothing is selected.
            Transform tran;
            var trans = M_grid[m_country].transform;
            if (initIndex != -1)
            {
                // Example: 4 entries give a centre slot of 1. With initIndex 3, move = 1 − 3 = −2,
                // so each entry shifts 50 − 200 = −150 units and entry 3 is raised 20 units.
                var move = Mathf.FloorToInt(index / 2 -1) - initIndex;
                hpc.Now_page = initIndex;
                for (int i = 0; i < index; i++)
                {
                    if (i == initIndex)
                    {
                        tran = trans.GetChild(i);
                        tran.localPosition += new Vector3(50 + 100 * move, 20, 0);
                        var hpr = tran.GetComponent<HeroPieceRight>();
                        ModelConfigItem mci = ConfigManager.GetConfig<ModelConfigItem>(hpr.Data);
                        ShuaxinHeroInfo(mci.ID, hpr.Spr_icon, -1, true);
                        hpr.Spr_select.enabled = true;
                    }
                    else
                    {
                        tran = trans.GetChild(i);
                        tran.localPosition += new Vector3(50 + 100 * move, 0, 0);
                    }
                }

                
            }
            else
            {
                hpc.Now_page = index / 2 - 1;
                for (int i = 0; i < index; i++)
                {
                    if (i == index / 2 - 1)
                    {
                        tran = trans.GetChild(i);
                        tran.localPosition += new Vector3(50, 20, 0);
                        var hpr = tran.GetComponent<HeroPieceRight>();
                        ModelConfigItem mci = ConfigManager.GetConfig<ModelConfigItem>(hpr.Data);
                        ShuaxinHeroInfo(mci.ID, hpr.Spr_icon, -1, true);
                        hpr.Spr_select.enabled = true;
                    }
                    else
                    {
                        tran = trans.GetChild(i);
                        tran.localPosition += new Vector3(50, 0, 0);
                    }

                }
            }


            
        }

    }

    //刷新模型
    private void ShuaxinTexture(string heroIcon, int fangxiang = -1, bool isFirst = false)
    {
        // The first display of a hero loads the image straight into the visible slot, with no
        // slide.
        if (isFirst)
        {
            M_texture[m_nowTex].mainTexture = Resources.Load("HeroImage/" + heroIcon) as Texture;
        }
        else
        {
            GameObject last;
            GameObject next;
            // The two texture slots alternate: the visible one becomes last, and the other
            // receives the new image.
            if (m_nowTex == 0)
            {
                last = M_texture[0].gameObject;
                next = M_texture[1].gameObject;
                m_nowTex = 1;
            }
            else
            {
                last = M_texture[1].gameObject;
                next = M_texture[0].gameObject;
                m_nowTex = 0;
            }

            next.GetComponent<UITexture>().mainTexture = Resources.Load("HeroImage/" + heroIcon) as Texture;


            //有动作
            if (fangxiang == -1)
            {
                // fangxiang −1 slides the old image out to x −1200 and brings the new one in from
                // +1200. Any other value mirrors this. The incoming image starts at z 5 and
                // springs to z 10.
                SpringPosition.Begin(last, new Vector3(-1200, 30, 10), 5);
                next.transform.localPosition = new Vector3(1200, 30, 5);
                SpringPosition.Begin(next, new Vector3(0, 30, 10), 5);
            }
            else
            {
                SpringPosition.Begin(last, new Vector3(1200, 30, 10), 5);
                next.transform.localPosition = new Vector3(-1200, 30, 5);
                SpringPosition.Begin(next, new Vector3(0, 30, 10), 5);
            }
        }



    }
    /// <summary>
    /// Returns the sprite name for the attribute type; unknown types fall back to the attack
    /// sprite.
    /// </summary>
    private string GetHeroType(EmHeroAtrType heroType)
    {
        switch (heroType)
        {
            case EmHeroAtrType.Atk:
                return "type_atk";
            case EmHeroAtrType.Def:
                return "type_def";
            case EmHeroAtrType.Aid:
                return "type_fuzhu";
            case EmHeroAtrType.balanced:
                return "type_pingheng";
            default:
                return "type_atk";
        }
    }

    private void ShowHeroSkill(string heroId, UISprite sprIcon, SerData.HeroRes obj)
    {
        // Sets the same skill icons and colliders as ShuaxinHeroInfo. Sprite names are the skill
        // ids as strings, and the colliders are what let OnClickHeroSkill and OnClickWushuangji
        // receive clicks.
        ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(heroId);
        Spr_skills[0].spriteName = config.BigSkillID.ToString();
        Spr_skills[0].transform.parent.GetComponent<BoxCollider>().enabled = true;
        Spr_skills[1].spriteName = config.LitSkillID.ToString();
        Spr_skills[1].transform.parent.GetComponent<BoxCollider>().enabled = true;
        Spr_skills[2].spriteName = config.LitSkillID2.ToString();
        Spr_skills[2].transform.parent.GetComponent<BoxCollider>().enabled = true;
        Spr_wushuang.spriteName = "19";
        Spr_wushuang.GetComponent<BoxCollider>().enabled = true;

        
    }
//刷新英雄信息
    public void ShuaxinHeroInfo(string heroId, UISprite sprIcon, int fangxiang = -1, bool isFirst = false)
    {
        // These two fields must be set before ShuaxinHeroPiece runs, because it reads the entry
        // through m_nowHeroIcon's parent.
        m_nowHeroIcon = sprIcon;
        m_nowHeroId = heroId;
        ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(heroId);

        Spr_heroType.spriteName = GetHeroType(config.AtrType);
        Lab_heroName.text = config.Name;
        Lab_jianjie.text = config.Des;
        Lab_zizhi.text = config.Aptitude;
        // GetAtkXDes turns the numeric range into a localized description.
        Lab_shecheng.text = GetAtkXDes(config.AtkX);


        GameData.RedHeroData redData = PlayerData.GetRedHero(int.Parse(heroId));


        Spr_skills[0].spriteName = config.BigSkillID.ToString();
        Spr_skills[0].transform.parent.GetComponent<BoxCollider>().enabled = true;
        Spr_skills[1].spriteName = config.LitSkillID.ToString();
        Spr_skills[1].transform.parent.GetComponent<BoxCollider>().enabled = true;
        Spr_skills[2].spriteName = config.LitSkillID2.ToString();
        Spr_skills[2].transform.parent.GetComponent<BoxCollider>().enabled = true;
        Spr_wushuang.spriteName = "19";
        Spr_wushuang.transform.GetComponent<BoxCollider>().enabled = true;

        // The model's DefaultModel name doubles as the image name under Resources/HeroImage.
        ShuaxinTexture(config.DefaultModel, fangxiang, isFirst);

        ShuaxinHeroPiece(heroId, sprIcon);
    }

    #region 英雄信息右边

    /// <summary>
    /// Maps "1" to "6" to localized strings; any other value gives an empty string.
    /// </summary>
    private string GetHeryTypeDes(string str)
    {
        switch (str)
        {
            case "1":
                return string.Empty + LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_0") + string.Empty;
            case "2":
                return string.Empty + LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_1") + string.Empty;
            case "3":
                return string.Empty + LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_2") + string.Empty;
            case "4":
                return string.Empty + LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_3") + string.Empty;
            case "5":
                return string.Empty + LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_4") + string.Empty;
            case "6":
                return string.Empty + LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_5") + string.Empty;
            default:
                return string.Empty;
        }
    }

    private string GetAtkXDes(float des)
    {
        string str = null;
        string strFormat = LocalizationManager.Instance.GATData.Get("StrikingDistance.cs_0");
        // Buckets the range: [1, 2.5) → "1", [2.5, 3) → "2", [3, 5] → "3", (5, 6] → "4". For
        // example, 4.0 gives "3". Values outside 1 to 6 leave str null, which String.Format
        // renders as empty.
        if (des >= 1f && des < 2.5f)
            str = "1";
        else if (des >= 2.5f && des < 3f)
            str = "2";
        else if (des >= 3f && des <= 5f)
            str = "3";
        else if (des > 5f && des <= 6f)
            str = "4";

        return System.String.Format(strFormat, str);
    }

    /// <summary>
    /// 更新碎片进度条
    /// </summary>
    /// <param name="heroId"></param>
    /// <param name="sprIcon"></param>
    private void ShuaxinHeroPiece(string heroId, UISprite sprIcon)
    {

        // The icon passed in must be a direct child of a HeroPieceRight entry, because
        // Can_zhaohuan is set on that parent.
        HeroPieceRight hpr = m_nowHeroIcon.transform.parent.GetComponent<HeroPieceRight>();

        GameData.RedHeroData rhd = PlayerData.GetRedHero(int.Parse(heroId));
        if (rhd == null)
        {
            // Not owned yet: the icon is greyed and the pieces held are compared with the config's
            // NeedCount.
            sprIcon.Greyed = true;
            ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(heroId);
            int hasPieceCount = PlayerData.GetOneHeroPiece(int.Parse(heroId));
            int needPieceCount = config.NeedCount;

            Transform tran_btn = Btn_lingqu.FindChild("0");
            Transform tran_btn2 = Btn_lingqu.FindChild("1");
            // Enough pieces: the bar is full, the claim button is enabled, child "1" shows the
            // claim text, and the guide appears. A NeedCount of 0 always takes this branch, so the
            // division below never sees zero.
            if (hasPieceCount >= needPieceCount)
            {
                Spr_pieceBar.fillAmount = 1;
                Btn_lingqu.GetComponent<BoxCollider>().enabled = true;
                tran_btn.gameObject.SetActive(false);
                tran_btn2.gameObject.SetActive(true);
                ObjectHelp.GetChildComponent<UILabel>(tran_btn2, "lab_wenzi").text = string.Empty + LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_6") + string.Empty;

                hpr.Can_zhaohuan = true;

                // Creates the guide once if it has not been completed. The block that follows then
                // shows whichever guide object exists.
                CheckRuanyindao();

                if (M_softTujian != null)
                {
                    M_softTujian.SetActive(true);
                }
                else
                {
                    var softBoot = base.transform.FindChild("SoftBoot_bar_tujian");
                    if (softBoot != null)
                    {
                        M_softTujian = softBoot.gameObject;
                        M_softTujian.SetActive(true);
                    }
                }
            }
            else
            {
                // Example: 3 of 10 pieces gives a fill of 0.3. The button stays disabled while
                // child "0" shows "3" and "10".
                Spr_pieceBar.fillAmount = ((float)hasPieceCount) / ((float)needPieceCount);
                Btn_lingqu.GetComponent<BoxCollider>().enabled = false;
                tran_btn.gameObject.SetActive(true);
                tran_btn2.gameObject.SetActive(false);
                ObjectHelp.GetChildComponent<UILabel>(tran_btn, "lab_num1").text = hasPieceCount.ToString();
                ObjectHelp.GetChildComponent<UILabel>(tran_btn, "lab_num2").text = needPieceCount.ToString();

                hpr.Can_zhaohuan = false;

                if (M_softTujian != null)
                {
                    M_softTujian.SetActive(false);
                }
                else
                {
                    var softBoot = base.transform.FindChild("SoftBoot_bar_tujian");
                    if (softBoot != null)
                    {
                        M_softTujian = softBoot.gameObject;
                        M_softTujian.SetActive(false);
                    }
                }

            }
        }
        else
        {
            // Already owned: the guide is hidden, the icon is shown in full colour, and the button
            // is disabled with child "1" showing the owned text.
            if (M_softTujian != null)
            {
                M_softTujian.SetActive(false);
            }
            else
            {
                var softBoot = base.transform.FindChild("SoftBoot_bar_tujian");
                if (softBoot != null)
                {
                    M_softTujian = softBoot.gameObject;
                    M_softTujian.SetActive(false);
                }
            }

            sprIcon.Greyed = false;
            sprIcon.color = new Color(1, 1, 1, 1);
            Spr_pieceBar.fillAmount = 1;
            Transform tran_btn2 = Btn_lingqu.FindChild("1");
            Btn_lingqu.GetComponent<BoxCollider>().enabled = false;
            Btn_lingqu.FindChild("0").gameObject.SetActive(false);
            tran_btn2.gameObject.SetActive(true);
            ObjectHelp.GetChildComponent<UILabel>(tran_btn2, "lab_wenzi").text = string.Empty + LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_7") + string.Empty;

            hpr.Can_zhaohuan = false;
        }

    }

    private void CheckRuanyindao()
    {
        // A non-zero stored value means this guide was already completed, so it is not shown
        // again.
        if (LocalStoreData.SSoftBoot.HasKey("SoftBoot_bar_tujian") && LocalStoreData.SSoftBoot.GetInt("SoftBoot_bar_tujian") != 0)
        {
            return;
        }

        var tran = this.transform;

        var softBoot = tran.FindChild("SoftBoot_bar_tujian");

        if (softBoot == null)
        {
            // The first three values are 0, 0, 200 and the last three are the claim button's world
            // x, y and 200. They are passed to ShowSoftBootPanel2 as given.
            List<float> vector3_list = new List<float>();
            vector3_list.Add(0);
            vector3_list.Add(0);
            vector3_list.Add(200);

            Vector3 targetVec = Btn_lingqu.transform.position;

            vector3_list.Add(targetVec.x);
            vector3_list.Add(targetVec.y);
            vector3_list.Add(200);
            var gameUIManager = AppRoot.GetInstance<GameUIManager>();
            gameUIManager.ShowSoftBootPanel2("SoftBoot_bar_tujian", string.Empty, tran, vector3_list, "Guide", 1, false);
        }
        else
        {
            // If the guide already exists under the panel, it is only cached, not created again.
            M_softTujian = softBoot.gameObject;
        }


    }



    #endregion

    #region 子物体 添加方法
    /// <summary>
    /// 添加物体
    /// </summary>
    /// <param name="heroId"></param>
    /// <param name="num"></param>
    private void AddHero(string heroId, int num)
    {
        // Each entry is placed at z −1 under the current kingdom's grid; Reposition later lays out
        // x and y.
        GameObject obj = GameObject.Instantiate(M_Prefab) as GameObject;
        obj.transform.parent = M_grid[m_country].transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(0, 0, -1);
        // The index used as the name is what OnHeroSelectBtnClick parses and what ShowHeros looks
        // up by page.
        obj.name = num.ToString();

        HeroPieceRight hpr = obj.GetComponent<HeroPieceRight>();
        hpr.Data = heroId;


        // Clicks call OnHeroSelectBtnClick on this panel, while other events are forwarded to the
        // grid's grandparent.
        UIButtonMessage ub = obj.GetComponent<UIButtonMessage>();
        ub.target = this.gameObject;
        ub.functionName = "OnHeroSelectBtnClick";

        UIForwardEvents events = obj.GetComponent<UIForwardEvents>();
        events.target = M_grid[m_country].transform.parent.parent.gameObject;

        GameData.RedHeroData rhd = PlayerData.GetRedHero(int.Parse(heroId));
        // Owned heroes are drawn at full colour; others are dimmed to 0.33 grey at half alpha.
        hpr.Spr_icon.color = (rhd != null) ? new Color(1, 1, 1, 1) : new Color(0.33f, 0.33f, 0.33f, 0.5f);

    }
    /// <summary>
    /// 点击某物体触发ub
    /// </summary>
    /// <param name="sender"></param>
    public void OnHeroSelectBtnClick(GameObject sender)
    {
        // HeroPieceCountry handles moving the carousel to the clicked entry by index.
        M_grid[m_country].GetComponent<HeroPieceCountry>().ClickChild(int.Parse(sender.name));
    }
    #endregion

    #region 技能
    public void OnClickHeroSkill(GameObject sender)
    {
        // An unowned hero has no RedHeroData, so one is built from a server record that carries
        // only the hero id, letting the tip still show.
        GameData.RedHeroData rhd = PlayerData.GetRedHero(int.Parse(m_nowHeroId));
        if (rhd == null)
        {
            SerData.SerRedHeroData srhd = new SerData.SerRedHeroData();
            srhd.general_id = int.Parse(m_nowHeroId);
            var rhbd = new GameData.RedHeroBattleData(srhd);
            rhd = new GameData.RedHeroData(rhbd);
        }
        // Button names map to skill slots 1 to 3; any other sender shows nothing.
        if (sender.name == "btn_skill1")
        {
            var gameUIManager = AppRoot.GetInstance<GameUIManager>();
            gameUIManager.ShowSkillTip(rhd, 1);
        }
        else if (sender.name == "btn_skill2")
        {
            var gameUIManager = AppRoot.GetInstance<GameUIManager>();
            gameUIManager.ShowSkillTip(rhd, 2);
        }
        else if (sender.name == "btn_skill3")
        {
            var gameUIManager = AppRoot.GetInstance<GameUIManager>();
            gameUIManager.ShowSkillTip(rhd, 3);
        }
    }

    #endregion

    #region 无双动画

    public void OnClickWushuangji(GameObject sender)
    {
        // The panel's own collider stays on until OnAniEnd turns it off.
        GetComponent<BoxCollider>().enabled = true;

        StartCoroutine(Bofangdonghua());
    }
    /// <summary>
    /// 无双动画
    /// </summary>
    /// <returns></returns>
    IEnumerator Bofangdonghua()
    {
        string mname;
        ModelConfigItem cfg = ConfigManager.GetConfig<ModelConfigItem>(m_nowHeroId);
        mname = cfg.DefaultModel;

        // The avatar must be fully built before the drag flags are set and the skill plays.
        yield return StartCoroutine(ShowAvatar(mname));

        HeroLeftDrag.IsWushuangji = true;
        HeroRightDrag.IsWushuangji = true;

        // PlaySpSkill is started but not awaited, so this coroutine ends while the effect runs.
        StartCoroutine(PlaySpSkill(cfg));
    }

    //播放绝杀特效
    IEnumerator PlaySpSkill(ModelConfigItem mci)
    {
        //根据原始摄像机位置mcamera更新特效摄像机位置childcamera.
        Transform camTran = this.transform.Find("avatar/hero/" + Avatar.Model.name + "/Camera");
        // The effect resource is found through two lookups: BigSkillID →
        // SkillConfigItem.PlaySkillId → SkillListConfigItem.ResName.
        SkillConfigItem skillcfg = ConfigManager.GetConfig<SkillConfigItem>(mci.BigSkillID);
        SkillListConfigItem slci = ConfigManager.GetConfig<SkillListConfigItem>(skillcfg.PlaySkillId);
        // Without the model's Camera child or the skill list entry, nothing plays and OnAniEnd
        // runs at once.
        if (camTran && slci != null)
        {
            string cname = "avatar/hero/" + Avatar.Model.name;
            Transform attachTrans = this.transform.FindChild(cname);
            Transform[] trans = attachTrans.gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform tran in trans)
            {
                // Moves the model and all of its descendants to layer 22.
                tran.gameObject.layer = 22;
            }

            // The effect prefab is optional; if it is not found, the animation still plays without
            // it.
            GameObject pref = Resources.Load("Skill/" + slci.ResName) as GameObject;
            GameObject go = null;
            if (pref != null)
            {
                GameObject obj = UnityEngine.Object.Instantiate(pref) as GameObject;
                go = obj;
                Vector3 tmp = attachTrans.position;
                obj.transform.position = tmp;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.RotateAround(new Vector3(0, 0, 0), new Vector3(0, 1, 0), 0);
            }
            // PlayAni returns the clip length, which sets the wait below.
            float time = Avatar.PlayAni(EmAnimation.SpSkill11);

            // The effect camera copies the model's position and rotation, and its child camera
            // copies the model camera's local pose, before the matching camera clip plays.
            GameObject effCamObj = GameObject.Find("EffCamObj");
            if (effCamObj)
            {
                EffectCamera3D ec3d = effCamObj.GetComponent<EffectCamera3D>();
                ec3d.isShowSkill = true;
                effCamObj.transform.position = attachTrans.transform.position;
                effCamObj.transform.rotation = attachTrans.transform.rotation;
                Transform baseCam = attachTrans.transform.Find("Camera");
                Transform childCam = effCamObj.transform.Find("Camera");
                childCam.localPosition = baseCam.localPosition;
                childCam.localRotation = baseCam.localRotation;
                //播放特效相机动画ectmp
                AnimationClip anim = Resources.Load("Anim/" + slci.ResName) as AnimationClip;
                if (anim != null)
                {
                    effCamObj.GetComponent<Animation>().AddClip(anim, slci.ResName);
                    effCamObj.GetComponent<Animation>().Play(slci.ResName);
                }
                EffectCamera3D ec3D = effCamObj.GetComponent<EffectCamera3D>();
                ec3D.baseObj = transform.root.gameObject;
                ec3D.childObj = attachTrans.gameObject;
                ec3D.GetComponentInChildren<Camera>().enabled = true;
                if (go != null)
                {
                    ec3D.effectObj = go;
                }
            }


            // Waits 0.3 s beyond the animation, even when EffCamObj was not found, before
            // restoring state.
            yield return new WaitForSeconds(time + 0.3f);

            OnAniEnd();
        }
        else
        {
            OnAniEnd();
        }
    }

    private void OnAniEnd()
    {
        // Undoes OnClickWushuangji and Bofangdonghua: the collider and drag flags are reset, the
        // show camera is disabled and the main camera's far clip is set to 1000.
        GetComponent<BoxCollider>().enabled = false;

        HeroLeftDrag.IsWushuangji = false;
        HeroRightDrag.IsWushuangji = false;

        GameObject effCamObj = GameObject.Find("EffCamObj");
        EffectCamera3D ec3D = effCamObj.GetComponent<EffectCamera3D>();
        ec3D.ShowCam.GetComponent<Camera>().enabled = false;
        ec3D.MainCamera.GetComponent<Camera>().farClipPlane = 1000;
    }



    #endregion

    #region 领取
    public void OnClickPiece()
    {
        // Needs a selected hero that the player does not own yet.
        if (string.IsNullOrEmpty(m_nowHeroId))
        {
            return;
        }
        GameData.RedHeroData rhd = PlayerData.GetRedHero(m_nowHeroId);
        if (rhd != null)
        {
            return;
        }

        StartCoroutine(ComposePiece());
    }

    IEnumerator ComposePiece()
    {
        // A request already in flight makes this call return without sending anything.
        if (m_netting)
        {
            yield break;
        }
        m_netting = true;
        // m_netting is cleared only once the request coroutine completes.
        yield return StartCoroutine(m_net.HeroHecheng(OnHeroHechengRes, m_nowHeroId));
        m_netting = false;
    }

    private void OnHeroHechengRes(SerData.HeroRes obj)
    {

        // A successful compound removes the guide and marks it done in local storage, so
        // CheckRuanyindao never shows it again.
        if (M_softTujian != null)
        {
            Destroy(M_softTujian.gameObject);
        }
        else
        {
            var tran_softBoot = base.transform.FindChild("SoftBoot_bar_tujian");
            if (tran_softBoot != null)
            {
                Destroy(tran_softBoot.gameObject);
            }

        }

        TownControl town = GameObject.Find("/home").GetComponent<TownControl>();
        if (town != null)
        {
            town.Bar_tujian_success();
        }

        if(!LocalStoreData.SSoftBoot.HasKey("SoftBoot_bar_tujian") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_bar_tujian") == 0)
        {
            LocalStoreData.SSoftBoot.SetInt("SoftBoot_bar_tujian", 1);
        }
        string itemId = obj.general.general_id.ToString();
        ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(itemId);
        var gameUIManager = AppRoot.GetInstance<GameUIManager>();
        gameUIManager.ShowGetHeroPanel(config.DefaultModel, null, obj.general.general_id, null, false);

        var rhbd = new GameData.RedHeroBattleData(obj.general);
        // The hero is added before ShuaxinHeroPiece runs, so GetRedHero finds it and the owned
        // display is drawn.
        PlayerData.AddHero(rhbd);


        //扣除碎片
        int needNum = config.NeedCount;
        // Removes the config's NeedCount pieces for this hero locally.
        PlayerData.SubtractHeroSomePiece(obj.general.general_id, needNum);

        // Refreshes the entry held in m_nowHeroIcon using the id the server returned.
        ShuaxinHeroPiece(obj.general.general_id.ToString(), m_nowHeroIcon);

        if (m_nowHeroId != string.Empty && m_nowHeroIcon != null)
        {
            ShowHeroSkill(m_nowHeroId, m_nowHeroIcon, obj);
        }

        // Reports achievement progress with the argument 1.
        PlayerData.UpdateAchievement(1);

    }

    #endregion

    #region 转轮 左右移动
    public void CheckRightPos(int fangxiang)
    {
        // Carousel movement within the current kingdom is handled by its HeroPieceCountry.
        M_grid[m_country].GetComponent<HeroPieceCountry>().CheckChildPos(fangxiang);
    }

    public void CheckLeftPos(int fangxiang)
    {
        // All four left tabs move together, and m_country then steps by fangxiang.
        for (int i = 0; i < 4; i++)
        {
            Hpl[i].SetNextPos(fangxiang);
        }
        m_country += fangxiang;
        // Wraps the tab index into 0 to 3; for example, 3 + 1 becomes 0 and 0 − 1 becomes 3.
        if (m_country < 0)
        {
            m_country = 3;
        }
        else if (m_country > 3)
        {
            m_country = 0;
        }
        ShowHeros();
    }
    #endregion

    #region 创建Avatar

    public IEnumerator ShowAvatar(string mname)
    {
        // Waits one frame at a time while another model is being created, so only one CreateModel
        // runs at once.
        while (m_creating)
        {
            yield return 1;
        }
        m_creating = true;
        yield return StartCoroutine(Avatar.CreateModel(mname));
        // After the model is created it is left in its idle animation.
        Avatar.PlayAni(EmAnimation.Idle12);
        m_creating = false;
    }

    #endregion
}
