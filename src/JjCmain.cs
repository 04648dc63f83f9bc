/*
 * Drives the arena screen. On start it requests the player's arena state and, one second later,
 * the player's own defending heroes. From these it fills the rank labels, challenge counter,
 * cooldown countdown, three rival slots and a hero grid. Rival records are appended to m_role2 in
 * slot order, and the Change1–3 attack buttons and avatar1–3 view buttons read them back by index.
 * An attack checks remaining challenges and the cooldown first, and may go through a purchase
 * prompt whose kind is held in m_type until BuyFight handles the server reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameData;
using UnityEngine;
using Random = UnityEngine.Random;

public class JjCmain : PopUIPanel
{
    private NetworkManager m_net;
    /// <summary>
    /// Latest arena state from Show; ShowRule reads its ranks, and Defense passes it on to the
    /// defence form screen.
    /// </summary>
    private Jjc m_jc = new Jjc();
    /// <summary>
    /// Own heroes sorted by level, highest first; m_key holds each hero's dictionary key at the
    /// same index, so both lists must stay the same length.
    /// </summary>
    private List<GeneralInfo> m_data = new List<GeneralInfo>();
    private List<string> m_key = new List<string>();
    private int m_pw;
    public GameObject Right;
    public GameObject Center;
    public GameObject Left;

    public UILabel NullRank;
    public List<GameObject> AttackList;
    public List<GameObject> CompetitorInformation;
    public GameObject Fight;
    public GameObject Num1;
    public GameObject Ranking;
    public GameObject LeftAvatar;
    public GameObject RightAvatar;
    public GameObject CenterAvatar;
    public GameObject ViewGameObject;
    public GameObject AShop;
    public GameObject Rlue1;
    public GameObject PrefabDownwujiang;
    public GameObject Speed;
    public UIGrid GridWujiang;

    public UILabel WaiteTime;

    public UILabel LeftName;
    public UILabel CenterName;
    public UILabel RightName;
    public UILabel ChallengeNum;

    public UILabel LeftLv;
    public UILabel CenterLv;
    public UILabel Rightlv;
    public UILabel Waite;

    public List<GameObject> Ava;

    public UIImageLabel MyCpm;
    public UIImageLabel LeftCpm;
    public UIImageLabel CenterCpm;
    public UIImageLabel RightCpm;
    public UIImageLabel LeftPower;
    public UIImageLabel CenterPower;
    public UIImageLabel RightPower;
    public UIImageLabel DefensePower;
    public UIImageLabel OlderRank;
    public UIImageLabel NowRank;
    public UILabel MyMoney;
    public UILabel MyGold;
    public UILabel Myhonor;
    public GameObject Rule3;
    public GameObject Rule;
    private UIGrid m_rule;
    private int m_mynowrank;
    private string m_honor;
    /// <summary>
    /// Seconds of challenge cooldown left. Zero means Attack goes straight to DoAttack; the
    /// countdown tween lowers it through LabNumChange.
    /// </summary>
    private int m_waittime;
    /// <summary>
    /// Challenges left today. Zero makes Attack open the purchase prompt instead of fighting.
    /// </summary>
    private int m_freenum;
    private int m_buyFightTimes;
    /// <summary>
    /// Set while a rival refresh is cooling down, so that Res ignores further clicks until CoolTime
    /// clears it five seconds later.
    /// </summary>
    private bool m_cool;
    private bool m_noCd;

    private string m_id1;
    private string m_id2;
    private string m_id3;

    private string m_legion;
    private string m_form;
    private string m_rightuid;

    private int m_x;
    private int m_y;
    private int[] m_num;
    private string m_selectuid;
    /// <summary>
    /// Last failed response, kept so that OnYes can choose between closing the screen and reloading
    /// rivals once the error dialog is confirmed.
    /// </summary>
    private GameResponseBase m_error;
    /// <summary>
    /// Rivals in slot order: index 0, 1 and 2 belong to Change1/avatar1, Change2/avatar2 and
    /// Change3/avatar3. SetAvatar only appends, so callers clear it before a refresh.
    /// </summary>
    private readonly List<DefRoleInfo> m_role2 = new List<DefRoleInfo>();
    /// <summary>
    /// Pending purchase kind: "6" buys a challenge and "0" clears the cooldown. BuyFight reads it
    /// to decide what the server reply unlocks.
    /// </summary>
    private string m_type;
    private GameObject m_res;
    private string m_rank;
    private int m_sex;
    private Dictionary<string, int[]> m_defentnm = new Dictionary<string, int[]>();

    private void Start()
    {
        StartCoroutine(Network.AthleticInit(Show));
        // Runs alongside the arena request. The coroutine waits one second before asking for the
        // player's own defending heroes.
        StartCoroutine(ViewRank());
    }

    private IEnumerator ViewRank()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(Network.ViewRankGeneral(PlayerData.RoleData.uid, ShowHero));
    }

    public NetworkManager Network
    {
        get
        {
            // Resolves the manager once and caches it in m_net for later calls.
            return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>());
        }
    }

    public int NumTeamPower
    {
        set { m_pw = value; }
        get { return m_pw; }
    }

    public void Show(Jjc obj)
    {
        // Hides the loading mask once data has arrived. If the mask object is absent, nothing
        // happens.
        var mask = GameObject.Find("UI/MaskCam/Panel/maskscene");
        if (mask != null)
        {
            mask.SetActive(false);
        }
        m_buyFightTimes = obj.athletic.buyFightTimes;
        GridWujiang = ObjectHelp.GetChildComponent<UIGrid>(gameObject.transform, "Down/Panel2/grid");
        CacheData cache = AppRoot.GetInstance<CacheData>();
        if (obj.athletic.athleticInfo.max_rank != null)
        {
            cache.MaxRank = int.Parse(obj.athletic.athleticInfo.max_rank);
        }
        if (obj.athletic.athleticInfo.rank != null)
        {
            cache.NowRank = int.Parse(obj.athletic.athleticInfo.rank);
        }
        cache.OpponentForm.Clear();
        m_noCd = false;
        VipDataConfigItem vipConfig = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
        // When the VIP level's Pvp_cdDown flag is 1, the cooldown is ignored completely and the
        // timer widgets stay hidden.
        if (vipConfig != null && vipConfig.Pvp_cdDown == 1)
        {
            m_noCd = true;
        }
        if (m_noCd)
        {
            m_waittime = 0;
            Waite.gameObject.SetActive(false);
            WaiteTime.gameObject.SetActive(false);
            Speed.SetActive(false);
        }
        else
        {
            // preFightTime is taken as seconds of cooldown left; it feeds both m_waittime and the
            // formatted label.
            if (obj.athletic.preFightTime != 0)
            {
                m_waittime = obj.athletic.preFightTime;
                WaiteTime.text = MathHelp.SecondsToString(obj.athletic.preFightTime);
                Waite.gameObject.SetActive(true);
                WaiteTime.gameObject.SetActive(true);
                Speed.SetActive(true);
            }
            else
            {
                Waite.gameObject.SetActive(false);
                WaiteTime.gameObject.SetActive(false);
                Speed.SetActive(false);
            }
        }
        m_jc = obj;
        m_freenum = obj.athletic.fightTimes;
        // A null rank means the player is unranked. NullRank is shown and m_mynowrank stays at its
        // previous value, 0 at first.
        if (obj.athletic.athleticInfo.rank != null)
        {
            if (obj.athletic.athleticInfo.rank == "1")
            {
                Num1.SetActive(true);
            }
            else
            {
                Num1.SetActive(false);
            }
            MyCpm.Text = obj.athletic.athleticInfo.rank;
            NullRank.gameObject.SetActive(false);
            m_mynowrank = int.Parse(obj.athletic.athleticInfo.rank);
        }
        else
        {
            NullRank.gameObject.SetActive(true);
            MyCpm.gameObject.SetActive(false);
        }

        // A missing honor counts as "0", so the int.Parse below gets a number.
        m_honor = obj.athletic.athleticInfo.honor ?? "0";

        cache.JjcHonor = int.Parse(m_honor);

        ChallengeNum.text = obj.athletic.fightTimes.ToString();

        // Counts the label down from m_waittime to 0 over m_waittime seconds, calling LabNumChange
        // on each tick. For example, 90 gives a 90-second countdown ending at 0.
        iTween.ValueTo(WaiteTime.gameObject, iTween.Hash("from", m_waittime, "to", 0, "time", m_waittime, "onupdate", "LabNumChange", "onupdatetarget", gameObject));
        InitOpponents(obj);
        GridWujiang.Reposition();
    }

    public void ShowHero(JjcView jjcView)
    {
        var sum = 0;
        var cache = AppRoot.GetInstance<CacheData>();
        var d = jjcView.generalInfo;
        // Totals the fight power of all returned heroes for DefensePower. The heroes are then
        // sorted by level, highest first, and each sorted hero is given back its dictionary key.
        if (cache.GeneralInfos != null)
        { 
            cache.GeneralInfos.Clear();
        }
        cache.GeneralInfos = jjcView.generalInfo; 
        if (d != null)
        {
            foreach (var v in d)
            {
                sum += v.Value.fight_power;
                m_data.Add(v.Value);
            }
            // Sort in descending order of level: the comparer returns 1 when x is lower, so x goes
            // after y. Equal levels return 0, and their order is not fixed.
            m_data.Sort((x, y) => {
                if (x.level < y.level)
                {
                    return 1;
                }
                if (x.level > y.level)
                {
                    return -1;
                }
                return 0;
            });
            // Looks up each sorted hero's key by scanning the dictionary and taking the first
            // entry whose value matches, so m_key[i] lines up with m_data[i].
            for (var i = 0; i < m_data.Count; i++)
            {
                foreach (var s in d)
                {
                     if (s.Value == m_data[i])
                     {
                         m_key.Add(s.Key);
                         break;
                     }
                }
            }

            DefensePower.Text = sum.ToString();

            HeroPostion(PlayerData.Sex, m_data, m_key);
        }
    }

    void HeroPostion(int sex, List<GeneralInfo> mdata, List<string> key)
    {
        // Creates one grid cell per hero from the prefab, reading the key and hero data at the
        // same index. key must be at least as long as mdata.
        for (var i = 0; i < mdata.Count; i++ )
        {
            GameObject wujiang = Instantiate(PrefabDownwujiang) as GameObject;
            wujiang.transform.parent = GridWujiang.transform;
            wujiang.transform.localScale = Vector3.one;
            wujiang.transform.localPosition = Vector3.zero;
            JjcWujiangControl s = wujiang.GetComponent<JjcWujiangControl>();
            s.ShowData(sex, key[i], mdata[i].level.ToString(), mdata[i].quality, mdata[i].star_level);
        }
        GridWujiang.Reposition();
    }

    /// <summary>
    /// Tween callback that redraws the countdown. On reaching 0 it clears m_waittime and hides the
    /// timer widgets, which lets Attack fight without a prompt.
    /// </summary>
    void LabNumChange(int value)
    {
        WaiteTime.text = MathHelp.SecondsToString(value);
        if (value == 0)
        {
            m_waittime = 0;
            Waite.gameObject.SetActive(false);
            WaiteTime.gameObject.SetActive(false);
            Speed.SetActive(false);
        }
    }
    public void InitOpponents(Jjc obj)
    {
        var riv = obj.athletic.rivalList;
        // Locks each rival's Ava collider for as many rivals as were returned, then fills that
        // slot.
        for (var i = 0; i < obj.athletic.rivalList.Length; i++)
        {
            Ava[i].GetComponent<Collider>().enabled = false;
            SetAvatar(riv, i, obj);
        }
    }

    /// <summary>
    /// Fills rival slot i from riv and appends the rival record to m_role2 from whichever source is
    /// given. With neither obj nor jjcRes, nothing is appended, and later index lookups in m_role2
    /// move out of step.
    /// </summary>
    private void SetAvatar(DefRoleInfo [] riv,int i, Jjc obj = null, JjcRes jjcRes = null)
    {
        if (obj != null)
        {
            m_role2.Add(obj.athletic.rivalList[i]);
        }
        else if (jjcRes != null)
        {
            m_role2.Add(jjcRes.athletic[i]);
        }
        // Takes the first form key other than "4999000" as the model config id. If every key is
        // that value, m_id3 ends up as that key. An empty form leaves m_id3 as it was on the
        // previous call.
        foreach (KeyValuePair<string, int[]> kp in riv[i].form)
        {
            m_id3 = kp.Key;
            if (m_id3 != "4999000")
                break;
        }
        var config = ConfigManager.GetConfig<ModelConfigItem>(m_id3);
        // Labels and a 3D model are set only for slots 0–2 and only when the model config exists.
        // Slot 0 loads its model into CenterAvatar and slot 1 into LeftAvatar.
        if (config != null)
        {
            var mname = config.DefaultModel;
            if (i == 0)
            {
                LeftCpm.Text = riv[i].rank;
                LeftLv.text = riv[i].level;
                LeftName.text = riv[i].r_name;
                LeftPower.Text = riv[i].fighting;
                StartCoroutine(ShowAvatar(CenterAvatar, mname));

            }
            else if (i == 1)
            {
                CenterCpm.Text = riv[i].rank;
                CenterLv.text = riv[i].level;
                CenterName.text = riv[i].r_name;
                CenterPower.Text = riv[i].fighting;
                StartCoroutine(ShowAvatar(LeftAvatar, mname));

            }
            else if (i == 2)
            {
                RightCpm.Text = riv[i].rank;
                Rightlv.text = riv[i].level;
                RightName.text = riv[i].r_name;
                RightPower.Text = riv[i].fighting;
                StartCoroutine(ShowAvatar(RightAvatar, mname));

            }
        }
        // Shows the information panel and attack button for slot i once the slot is filled.
        for (var j = 0; j <= i; j++)
        {
            CompetitorInformation[i].SetActive(true);
            AttackList[i].SetActive(true);
        }
    }

    public void InitOppon(JjcRes obj)
    {
        var riv = obj.athletic;
        var cache = AppRoot.GetInstance<CacheData>();
        // Both refresh handlers clear the cached opponent form before the rivals are filled in
        // again.
        cache.OpponentForm.Clear();
        if (obj.athletic.Rank != 0)
        {
            for (var i = 0; i < obj.athletic.Length; i++)
            {
                SetAvatar(riv, i, null, obj);
            }
        }
        else
        {
            Num1.SetActive(true);
        }
    }

    public void ResOppon(JjcRes obj)
    {
        var riv = obj.athletic;
        var cache = AppRoot.GetInstance<CacheData>();
        cache.OpponentForm.Clear();
        if (obj.new_rank != null)
        {
            // At new rank 1 there are no rivals to show, so only the Num1 marker appears. Above 1,
            // the rank label and all returned rival slots are refreshed.
            var l = int.Parse(obj.new_rank);
            if (l > 1)
            {
                MyCpm.Text = obj.new_rank;
                for (var i = 0; i < obj.athletic.Length; i++)
                {
                    SetAvatar(riv, i, null, obj);
                }
                Num1.SetActive(false);
            }
            else
            {
                Num1.SetActive(true);
            }
        }
        else
        {
            for (var i = 0; i < obj.athletic.Length; i++)
            {
                SetAvatar(riv, i, null, obj);
            }
        }
    }

    public IEnumerator ShowAvatar(GameObject go, string mname)
    {
        AvatarCreator avatar = go.GetComponent<AvatarCreator>();
        // Waits for the model to finish building before starting the idle animation.
        yield return StartCoroutine(avatar.CreateModel(mname, true, null, 0));
        avatar.PlayAni( EmAnimation.Idle12);
    }

    public void Rank()
    {
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowRank("jjc");
    }

    public void OnFightListClick()
    {
        Fight.SetActive(true);
        JjcFightList script = Fight.GetComponent<JjcFightList>();
        script.Show();
        // Hides the 3D rival models while the fight log is open; FightListColse brings them back.
        AvatarSetFase();
    }

    public void FightListColse()
    {
        JjcFightList script = Fight.GetComponent<JjcFightList>();
        // Clears the log's list and rows so that the next Show does not repeat entries.
        script.Clean();
        Fight.SetActive(false);
        AvatarSetTrue();
    }

    public void ShowRule()
    {
        Rule.SetActive(true);
        if (m_jc.athletic != null)
        {
            if (m_jc.athletic.athleticInfo.rank != null)
            {
                OlderRank.Text = m_jc.athletic.athleticInfo.max_rank;
                NowRank.Text = m_jc.athletic.athleticInfo.rank;
            }
        }
        m_rule = ObjectHelp.GetChildComponent<UIGrid>(Rule3.transform, "bg");
        ArenaPrizeDataConfig config = ConfigManager.GetConfigs<ArenaPrizeDataConfig>();

        // Reward rows are created only for the first 7 config entries, and each shows a localized
        // name around the entry ID.
        for (var i = 0; i < config.Datas.Count; i++)
        {
            var id = int.Parse(config.Datas[i].ID);
            if (i < 7)
            {
                GameObject rule = Instantiate(Rlue1) as GameObject;
                rule.transform.parent = m_rule.transform;
                JjcRewards script = rule.GetComponent<JjcRewards>();
                string name = LocalizationManager.Instance.GATData.Get("JjCmain.cs_0") + config.Datas[i].ID + LocalizationManager.Instance.GATData.Get("JjCmain.cs_1");
                script.SetReward(name, config.Datas[i].Gold, config.Datas[i].Honor, config.Datas[i].Imag, config.Datas[i].Gird, config.Datas[i].Num);
            }
            // Picks the player's own reward. While the rank is below 10000, every entry whose ID
            // is below the rank copies the next entry, an exact match copies its own, and the last
            // write wins. Example: IDs 1, 2, 3, 10 with rank 5 end on the ID 10 entry. Rank 0
            // (unranked) matches nothing and leaves the labels unchanged. At 10000 or above, the
            // last entry wins.
            if (m_mynowrank < 10000)
            {
                if (m_mynowrank > id)
                {
                    MyGold.text = config.Datas[i + 1].Gold;
                    Myhonor.text = config.Datas[i + 1].Honor;
                }
                else if (m_mynowrank == id)
                {
                    MyGold.text = config.Datas[i].Gold;
                    Myhonor.text = config.Datas[i].Honor;
                }
            }
            else
            {
                MyGold.text = config.Datas[i].Gold;
                Myhonor.text = config.Datas[i].Honor;
            }
        }
        m_rule.Reposition();
        AvatarSetFase();
    }

    public void RuleClose()
    {
        // Destroy takes effect only after the frame, so childCount stays the same during the loop
        // and every row is removed.
        for (var i = 0; i < m_rule.transform.childCount; i++)
        {
            Destroy(m_rule.transform.GetChild(i).gameObject);
        }
        Rule.SetActive(false);
        AvatarSetTrue();
    }
    public void Defense()
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowMyDefForm(m_jc);
    }

    public void Shop()
    {
        var cache = AppRoot.GetInstance<CacheData>();
        AShop.SetActive(true);
        JjcShop script = AShop.GetComponent<JjcShop>();
        script.Show(cache.JjcHonor);
        // The shop shows the cached honor at once; its goods are filled in when the AthleticShop
        // reply reaches ShopInit.
        StartCoroutine(Network.AthleticShop(script.ShopInit));
        AvatarSetFase();
    }

    public void ShopClose()
    {
        AShop.SetActive(false);
        JjcShop script = AShop.GetComponent<JjcShop>();
        script.GridClean();
        AvatarSetTrue();
    }

    public void Attack(GameObject obj)
    {
        // No challenges left leads to the purchase prompt. With challenges left and the cooldown
        // running, players without the VIP cooldown flag are offered the paid clear; everyone else
        // fights.
        if (m_freenum == 0)
        {
            BuyAttackNum();
        }
        else
        {
            if (m_waittime != 0)
            {
                VipDataConfigItem vipConfig = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
                if (vipConfig == null || vipConfig.Pvp_cdDown == 0)
                {
                    //距离挑战还有时间，是否要消除冷却时间
                    CleanCool();
                } 
                else if (vipConfig.Pvp_cdDown == 1)
                {
                    DoAttack(obj);
                }
            }
            else
            {
                DoAttack(obj);
            }
        }

    }

    private void DoAttack(GameObject obj)
    {
        var form = string.Empty;
        var rivuid = string.Empty;
        // i starts at 1 so that SetForm can tell the last form entry and leave out its trailing
        // comma.
        var i = 1;
        var rank = string.Empty;

        // The button name picks the rival slot; names other than Change1–3 do nothing.
        if (obj.name == "Change1")
        {
            SetForm(i, form, rank, rivuid, 0);
        }
        else if (obj.name == "Change2")
        {
            SetForm(i, form, rank, rivuid, 1);
        }

        else if (obj.name == "Change3")
        {
            SetForm(i, form, rank, rivuid, 2);
        }
    }

    private void ViewInfo(JjcView viewInfo)
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowEnemyForm(viewInfo, m_defentnm);
    }
    private void ConfirmOponentInformation(JjcView  viewInfo)
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        // The server reply itself is not read here; the attack form opens for the rival uid stored
        // by SetForm.
        ui.ShowMyAttackForm(m_selectuid);
    }



    public void OnNetRevierError(GameResponseBase response)
    {
        // Kept for OnYes, which runs only after the player confirms the error dialog.
        m_error = response;

        GameManager gameMgr = AppRoot.GetInstance<GameManager>();
        gameMgr.HideCloud();

        LocalizationManager localizationMgr = AppRoot.GetInstance<LocalizationManager>();
        GameUIManager gameUIMgr = AppRoot.GetInstance<GameUIManager>();
        // The error text is looked up by the name of the ErrorMsg value that matches the response
        // state.
        string error = localizationMgr.ErrorData.Get(((ErrorMsg)response.state).ToString());
        gameUIMgr.ShowConfirm(error, OnYes, null);
    }

    private void OnYes()
    {
        if (m_error != null)
        {
            // A failed arena load closes the screen. Any other failure clears the rivals and
            // requests a new set through InitOppon.
            if (m_error is Jjc)
            {
                OnClose();
            }
            else
            {
                m_role2.Clear();
                StartCoroutine(Network.RefreshRival(InitOppon, "1"));
            }
        }
    }

    /// <summary>
    /// Serializes rival j's form as a JSON-like object. Entries {"7":[1,2], "8":[3,4]} become
    /// {"7":[1,2],"8":[3,4]}: i counts entries from 1, and only the last one (i equal to Count)
    /// gets no comma.
    /// </summary>
    private void SetForm(int i,string form,string rank,string rivuid,int j)
    {
        var cache = AppRoot.GetInstance<CacheData>();
        foreach (var v in m_role2[j].form)
        {
            if (i < m_role2[j].form.Count)
            {
                form = form + "\"" + v.Key + "\":[" + v.Value[0] + "," + v.Value[1] + "],";
            }
            else
            {
                form = form + "\"" + v.Key + "\":[" + v.Value[0] + "," + v.Value[1] + "]";
            }
            m_num = new int[2];
            m_num[0] = v.Value[0];
            m_num[1] = v.Value[1];
            // The form entry with key "4999000" also stores the rival's sex in the cache.
            if (v.Key == "4999000")
            {
                cache.Sex = m_role2[j].sex;
            }
            i++;
        }
        rank = m_role2[j].rank;
        rivuid = m_role2[j].uid;
        cache.JjcDRank = rank;
        string fm = "{" + form + "}";
        // Saved for ConfirmOponentInformation, which opens the attack form once RivalInfo answers.
        m_selectuid = m_role2[j].uid;

        StartCoroutine(Network.RivalInfo(rivuid, rank, fm, ConfirmOponentInformation));
    }

    public void BuyAttackNum()
    {
        // The price rises with each purchase: 20 + (bought + 1) × 10, so the first purchase costs
        // 30 and, after two purchases, the next costs 50.
        var times = (20 + (m_buyFightTimes + 1) * 10).ToString();
        if (m_freenum == 0)
        {
            // Marks the prompt as a challenge purchase so that BuyFight grants one challenge when
            // the server replies.
            m_type = "6";
            var ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowResUI(ONBuyAttack, OnNo, m_type, times);
        }
        else
        {
            var ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowWord("本日の残り回数がありますので、購入する必要はありません。", new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.green);
        }
    }

    private void ONBuyAttack()
    {
        var IngotValue = 20 + (m_buyFightTimes + 1) * 10;
        var ui = AppRoot.GetInstance<GameUIManager>();
        if (PlayerData.Ingot >= IngotValue)
        {
            // Ingot is deducted on the client before the server request is sent.
            PlayerData.Cost(new PlayerCost { Ingot = IngotValue });
            StartCoroutine(Network.BuyFightTimes(1, BuyFight));
            ui.ShowWord(LocalizationManager.Instance.GATData.Get("JjCmain.cs_4"), new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.green);
        }
        else
        {
            ui.ShowWord(LocalizationManager.Instance.GATData.Get("JjCmain.cs_5") + LocalizationManager.Instance.GATData.Get("JjCmain.cs_1") + LocalizationManager.Instance.GATData.Get("JjCmain.cs_6"), new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.red);
        }
    }

    private void Onyes()
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        // Clearing the cooldown has a fixed price of 10 ingot; BuyFight then sees m_type "0" and
        // resets the timer.
        if (PlayerData.Ingot >= 10)
        {
            PlayerData.Cost(new PlayerCost { Ingot = 10 });
            StartCoroutine(Network.ClearCool(BuyFight));
            ui.ShowWord(LocalizationManager.Instance.GATData.Get("JjCmain.cs_7"), new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.green);
        }
        else
        {
            ui.ShowWord(LocalizationManager.Instance.GATData.Get("JjCmain.cs_8") + LocalizationManager.Instance.GATData.Get("JjCmain.cs_2") + LocalizationManager.Instance.GATData.Get("JjCmain.cs_9"), new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.red);
        }
    }

    private void BuyFight(Jjc jc)
    {
        // "1" or "6" sets the counter to one challenge. "0" stops running tweens and hides the
        // cooldown timer. Any other value does nothing.
        if (m_type == "1" || m_type == "6")
        {
            m_freenum = 1;
            ChallengeNum.text = "1";
        }
        else if (m_type == "0")
        {
            // iTween.Stop with no arguments stops every running tween, the countdown included.
            iTween.Stop();
            Waite.gameObject.SetActive(false);
            WaiteTime.gameObject.SetActive(false);
            Speed.SetActive(false);
            m_waittime = 0;
            WaiteTime.text = MathHelp.SecondsToString(m_waittime);
            m_cool = false;
        }
    }

    public void CleanCool()
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        // Marks the prompt as a cooldown clear before it is shown, so that BuyFight takes the
        // timer branch.
        m_type = "0";
        ui.ShowResUI(Onyes, OnNo, m_type, "10");
    }

    private void OnNo()
    {
        Close();
    }

    /// <summary>
    /// Locks the refresh button for 5 seconds, matching the 5-second fill tween started in Res, and
    /// then unlocks both the button and m_cool.
    /// </summary>
    private IEnumerator CoolTime(GameObject obj)
    {
        obj.gameObject.GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(5f);
        obj.gameObject.GetComponent<Collider>().enabled = true;
        m_cool = false;
    }

    public void Res(GameObject obj)
    {
        if (m_cool)
        {
            return;
        }
        // Emptied first because ResOppon's SetAvatar calls append the new rivals to m_role2.
        m_role2.Clear();
        m_res = obj;
        StartCoroutine(Network.RefreshRival(ResOppon, "1"));
        // Fills the button sprite from 0 to 1 over 5 seconds through ChangeSlider, as a visible
        // cooldown.
        iTween.ValueTo(obj, iTween.Hash("from", 0, "to", 1, "time", 5, "onupdate", "ChangeSlider", "onupdatetarget", gameObject)); 
        m_cool = true;       
        StartCoroutine(CoolTime(obj));
    }

    private void ChangeSlider(float value)
    {
        m_res.GetComponent<UISprite>().fillAmount = value; 
    }

    public void View(GameObject obj)
    {
        var cache = AppRoot.GetInstance<CacheData>();
        // avatar1–3 select rival 0–2. The rival's form is kept in m_defentnm for ViewInfo, and the
        // enemy form opens once the hero data arrives.
        if (obj.name == "avatar1")
        {
            m_rank = m_role2[0].rank;
            m_sex = m_role2[0].sex;
            m_defentnm = m_role2[0].form;
            cache.JjcDname = m_role2[0].r_name;
            StartCoroutine(Network.ViewRankGeneral(m_role2[0].uid, ViewInfo));
        }
        else if (obj.name == "avatar2")
        {
            m_rank = m_role2[1].rank;
            m_sex = m_role2[1].sex;
            m_defentnm = m_role2[1].form;
            cache.JjcDname = m_role2[1].r_name;
            StartCoroutine(Network.ViewRankGeneral(m_role2[1].uid, ViewInfo));
        }
        else if (obj.name == "avatar3")
        {
            m_rank = m_role2[2].rank;
            m_sex = m_role2[2].sex;
            m_defentnm = m_role2[2].form;
            cache.JjcDname = m_role2[2].r_name;
            StartCoroutine(Network.ViewRankGeneral(m_role2[2].uid, ViewInfo));
        }
    }

    public void ViewClos()
    {
        ViewGameObject.SetActive(false);
        JjcHero script = ViewGameObject.GetComponent<JjcHero>();
        script.GridClean();
        AvatarSetTrue();
    }

    private void AvatarSetFase()
    {
        LeftAvatar.SetActive(false);
        CenterAvatar.SetActive(false);
        RightAvatar.SetActive(false);
    }

    public void AvatarSetTrue()
    {
        LeftAvatar.SetActive(true);
        // Each model is reactivated and its idle animation is played again.
        LeftAvatar.GetComponent<AvatarCreator>().PlayAni( EmAnimation.Idle12);
        CenterAvatar.SetActive(true);
        CenterAvatar.GetComponent<AvatarCreator>().PlayAni( EmAnimation.Idle12);
        RightAvatar.SetActive(true);
        RightAvatar.GetComponent<AvatarCreator>().PlayAni( EmAnimation.Idle12);
    }

    protected override void OnClose()
    {
        // Loads the town scene before the base close logic runs.
        GameManager.LoadLevel("Game_Town2", true, false);

        base.OnClose();
    }
}
