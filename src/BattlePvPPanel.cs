/*
 * Shows the popup after a PvP battle. Show picks the win or loss view and music, copies gold,
 * food, tokens and the multiplier from the reward response, and starts tweens that count each
 * label up from zero. PlayUIAnim stores the hero lists and starts PlayAnim. PlayAnim sets the
 * multiplier badge, finds the player's old and new rank rows in RankConfig, tweens RoleSlider
 * through SlideChange, and then either shows the close button or, after three seconds, hands the
 * rank change to GameUIManager. iTween finds its callbacks by method name, so the LabNumChange and
 * SlideChange names must match the strings passed to it.
 */
using System.Collections.Generic;
using System.Linq;
using GameData;
using SerData;
using UnityEngine;

public class BattlePvPPanel : PopUIPanel
{

    public List<BattleRewardHeroControl> Heros = new List<BattleRewardHeroControl>();
    public VIPIcon M_VIPIcon;
    public UILabel Token;
    public UILabel Gold;
    public UILabel Food;
 
    private BattleField m_battle;

    public GameObject Btn;

    private LevelUpData m_levelUpData;
    private RewardOldData m_olddata;

    private List<RedHeroBattleData> m_oldhero;
    private List<SerRedHeroData> m_newhero;
    private IReward m_res;
    public GameObject Xzhanjie;
    public UISprite Multiple;
    public UITexture Img;
    public UISlider RoleSlider;
    public GameObject StarWinImg;
    public UILabel ADhonor;


    public GameObject Win;
    public GameObject Lost;

    /// <summary>
    /// Reward amounts copied from the response in Show; PlayAnim reads them, so Show sets them
    /// before it calls PlayUIAnim.
    /// </summary>
    private int AddHonor;
    private int AddGold;
    private int AddFood;

    /// <summary>
    /// Set in PlayAnim's first rank loop to the last row whose level is at or below AddHonor.
    /// </summary>
    private RankConfigItem curData;

    /// <summary>
    /// The first rank row whose level is above AddHonor, or left unchanged if no row is.
    /// </summary>
    private RankConfigItem nextData;
    /// <summary>
    /// A value of 2 or 3 selects a badge sprite; any other value hides the badge.
    /// </summary>
    private int AddMultiple;
    private int CurLv;

    public MusicPlayer Player;

    // 选中道具信息
    private PropUIData m_selldata;
    private bool s = true;
    /// <summary>
    /// Keeps the hero lists and reward for PalyPoint, then starts PlayAnim as a coroutine, so this
    /// component must be active when it is called.
    /// </summary>
    public void PlayUIAnim(List<RedHeroBattleData> oldhero, List<SerRedHeroData> newhero, int addexp, IReward res)
    {

        m_oldhero = oldhero;
        m_newhero = newhero;
        m_res = res;
        StartCoroutine(PlayAnim());
    }

    /// <summary>
    /// Halts all running iTween animations, including the label count-ups and the slider, then goes
    /// straight to the hero change sequence.
    /// </summary>
    public void Stop()
    {
        iTween.Stop();
        PalyPoint();
        s = false;
      
    }

    public void PalyPoint()
    {
        Debug.Log("m_oldhero"+m_oldhero);
        Text(m_oldhero, m_newhero);
        // AddHonor is passed as the exp argument of ShowHeroChange.
        StartCoroutine(ShowHeroChange(m_oldhero, m_newhero, AddHonor));
    }

    private void Text(List<RedHeroBattleData> oldHeros, List<SerRedHeroData> generals)
    {
        if (oldHeros != null && generals != null)
        {
           
            int i = 0;
            foreach (RedHeroBattleData d in oldHeros)
            {
                if (d.GeneralID == 4999000)
                {
                    break;
                }

                i++;
            }
        }
    }

    // 显示数值滚动动画
    private System.Collections.IEnumerator PlayAnim()
    {
        // Writes the final totals into the labels at once; the tweens started in Show keep
        // rewriting the same labels on later frames.
        Food.text = AddFood.ToString();
        Gold.text = AddGold.ToString();
        Token.text = AddHonor.ToString();
        if (AddMultiple == 2)
        {
            Multiple.spriteName = "two";
        }
        else if (AddMultiple == 3)
        {
            Multiple.spriteName = "three";
        }
        else
        {
            Multiple.gameObject.SetActive(false);
        }
        // Treated as the honor before this battle, because AddHonor is added to it below.
        int getplayerhonor = AppRoot.GetInstance<BattleManager>().Token;

        int honoer = 0;
        float oldhonoer = 0;
        int oldmoney = 0;
        int newmoney = 0;
        string guanjie = string.Empty;
        string oldxiaoguanjie = string.Empty;
        string guanjieImg = string.Empty;
        string newxiaoguanjie = string.Empty;
        string newguanjieImg = string.Empty;
        // Above 3999 the label shows the raw value, the slider is full, the close button appears,
        // and no rank lookup happens.
        if (getplayerhonor > 3999)
        {
            ADhonor.text = getplayerhonor.ToString();
            RoleSlider.sliderValue = 1;
            Btn.SetActive(true);
        }
        else
        {
            RankConfig rc = ConfigManager.GetConfigs<RankConfig>();

            // Walks the rank rows in list order, which assumes they are sorted by ascending level.
            foreach (RankConfigItem rcdata in rc.Datas)
            {

                if (AddHonor < rcdata.level)
                {
                    nextData = rcdata;

                    break;
                }
                curData = rcdata;
            }

            // NowHonor is computed before the old value is clamped, so a negative stored value
            // still lowers NowHonor.
            int NowHonor = getplayerhonor + AddHonor;
            if (getplayerhonor < 0)
            {
                getplayerhonor = 0;
            }
            // Finds the first row whose level is above the old honor. The row before it gives the
            // old money and badge ID, and this row's level is the divisor for the label and the
            // slider. Example: levels 0, 100 and 300 with old honor 150 stop at i = 2, take money
            // and badge from the 100 row, and set oldhonoer = 300.
            for (int i = 0; i < rc.Datas.Count; i++)
            {
                if (getplayerhonor < rc.Datas[i].level)
                {

                    oldmoney = rc.Datas[i - 1].money;
                    guanjieImg = rc.Datas[i - 1].ID;
                    oldhonoer = rc.Datas[i].level;

                    break;
                }

            }
            string newguanjie = string.Empty;
            // Walks the rows while PlayerData.Honor meets the level. The last matching row gives
            // the new badge, name and money. The row after it, if any, gives the next level and
            // name.
            for (int i = 0; i < rc.Datas.Count; i++)
            {
                if (PlayerData.Honor >= rc.Datas[i].level)
                {

                    newguanjieImg = rc.Datas[i].ID;
                    guanjie = rc.Datas[i].Name;
                    if (i + 1 < rc.Datas.Count)
                    {
                        honoer = rc.Datas[i + 1].level;
                        newguanjie = rc.Datas[i + 1].Name;
                    }
                    newmoney = rc.Datas[i].money;
                }
                else
                {
                    break;
                }
            }



            if (NowHonor < 0)
            {
                NowHonor = 0;
            }
            // Shows the new total over the upper level of the old rank.
            ADhonor.text = NowHonor + "/" + oldhonoer;

            // Integer honor divided by the float level gives the slider fractions. With old 150,
            // new 360 and level 300, the slider tweens from 0.5 to 1.2, and SlideChange wraps the
            // part above 1.
            float fr = getplayerhonor / oldhonoer;
            float to = NowHonor / oldhonoer;

            // If no row matched, a fixed sprite name is used instead.
            if (newguanjieImg == string.Empty)
            {
                newguanjieImg = "AllRankingList2_225";
            }
            iTween.ValueTo(RoleSlider.gameObject,
                iTween.Hash("from", fr, "to", to, "time", 1, "onupdate", "SlideChange", "onupdatetarget",
                    gameObject));
            int badgeId;
            // A numeric badge ID is offset by 200 to build the sprite name, so ID 5 gives
            // "AllRankingList2_205". A non-numeric ID is used as the sprite name as it is.
            Xzhanjie.GetComponent<UISprite>().spriteName = int.TryParse(newguanjieImg, out badgeId)
                ? "AllRankingList2_" + (200 + badgeId)
                : newguanjieImg;
            Xzhanjie.GetComponent<UISprite>().MakePixelPerfect();
            // If the new honor reaches the old rank's upper level, GameUIManager shows the old and
            // new money, names and badges after three seconds. Otherwise the close button appears
            // at once.
            if (PlayerData.Honor >= oldhonoer)
            {
                GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                yield return new WaitForSeconds(3);

                gui.ShowtLueduo(honoer, oldmoney, newmoney, guanjie, newguanjie, guanjieImg, newguanjieImg);
            }
            else
            {
                Btn.SetActive(true);
            }
        }
        yield return new WaitForSeconds(1.0f);
    }

    private void OnActiveWin()
    {
        gameObject.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Plays music track 0 and shows the Win object on a win, or track 1 and the Lost object on a
    /// loss. On a win, the VIP icon appears only when the player's VIP row has a positive PvP
    /// bonus.
    /// </summary>
    public void Show(bool iswin, BattleRewardRes res, BattleField battle, RewardOldData olddata)
    {
        m_battle = battle;
        m_levelUpData = null;
        if (iswin)
        {
            if (M_VIPIcon != null)
            {
                VipDataConfigItem vipTable = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
                if (vipTable != null && vipTable.Per_addPvpRes > 0)
                {
                    M_VIPIcon.gameObject.SetActive(true);
                    M_VIPIcon.Show(PlayerData.VipLevel, vipTable.Per_addPvpRes);

                }




            }
            Player.Play(0, false);
            Win.gameObject.SetActive(true);
        }
        else
        {
            Player.Play(1, false);
            Lost.gameObject.SetActive(true);
        }

        m_olddata = olddata;
        BattleConsume consume = (BattleConsume)m_battle.Consume;
        if (res != null)
        {
            // Each of the three one-second tweens calls its callback by name on this gameObject
            // with the interpolated integer value.
            m_levelUpData = res.roleUpgradeAwards;

            Token.text = res.tokens.ToString();
            AddGold = res.gold;
            AddFood = res.food;
            AddHonor = res.tokens;
            AddMultiple = res.multiple;


            iTween.ValueTo(Gold.gameObject,
                iTween.Hash("from", 0, "to", AddGold, "time", 1, "onupdate", "LabNumChange1", "onupdatetarget",
                    gameObject));
            iTween.ValueTo(Food.gameObject,
                iTween.Hash("from", 0, "to", AddFood, "time", 1, "onupdate", "LabNumChange2", "onupdatetarget",
                    gameObject));

            iTween.ValueTo(Token.gameObject,
                iTween.Hash("from", 0, "to", AddHonor, "time", 1, "onupdate", "LabNumChange3", "onupdatetarget",
                    gameObject));

            // Reads OldHeros from olddata, so olddata must be non-null whenever res is non-null.
            PlayUIAnim(olddata.OldHeros, res.generals, res.exp, res);

        }
        else
        {

            // Without a response, empty hero lists are passed so that later steps receive non-null
            // lists. The Add values keep whatever they held before.
            var r = new List<RedHeroBattleData>();
            var f = new List<SerRedHeroData>();

            PlayUIAnim(r, f, 0, res);
        }
    }
    private void LabNumChange1(int value)
    {
        Gold.text = value.ToString();
    }
    private void LabNumChange2(int value)
    {
        Food.text = value.ToString();
    }
    private void LabNumChange3(int value)
    {
        Token.text = value.ToString();
    }

    /// <summary>
    /// Keeps only the fractional part once the tween reaches 1, so 1.2 shows as 0.2 and exactly 1.0
    /// shows as an empty bar.
    /// </summary>
    private void SlideChange(float value)
    {

        if (value >= 1)
        {
            value -= (int)value;
        }
        RoleSlider.sliderValue = value;

    }
    /// <summary>
    /// Clears the level-up data and the old reward data. Only a win starts PlayUIAnim, with null
    /// hero lists. A loss changes nothing further on the panel.
    /// </summary>
    public void Show(bool iswin, SpecialRewardRes res, BattleField battle)
    {
        m_battle = battle;
        m_levelUpData = null;
        m_olddata = null;
        if (iswin)
        {
            PlayUIAnim(null, null, 0, res);
        }
    }

    // 显示英雄称号点数升级变化
    private System.Collections.IEnumerator ShowHeroChange(
        List<RedHeroBattleData> oldHeros, List<SerRedHeroData> generals, int exp)
    {
      
        if (generals != null && oldHeros != null)
        {
            // Pairs each general with the old hero at the same index and waits 0.8 s for each one.
            // Entries with general_id 4999000 are skipped, and the loop stops once oldHeros has no
            // more entries.
            for (int i = 0; i < generals.Count; i++)
            {
                if (generals[i].general_id == 4999000)
                {
                    continue;
                }

                if (i >= oldHeros.Count)
                {
                    break;
                }
                yield return new WaitForSeconds(0.8f);
                SerRedHeroData data = generals[i];
                RedHeroBattleData oldhero = oldHeros[i];

            }
        }
    }

    /// <summary>
    /// Closing the popup loads the "Game_Town2" scene.
    /// </summary>
    protected override void OnClose()
    {
        GameManager.LoadLevel("Game_Town2");
    }

    /// <summary>
    /// Reads the PropUIData under the clicked object. Equipment opens the equipment tip, and every
    /// other prop type opens the general prop tip.
    /// </summary>
    internal void OnItemClick(GameObject sender)
    {
        m_selldata = sender.GetComponentInChildren<PropUIData>();
        BagPropData prop = (BagPropData)m_selldata.Prop;
        if (prop.PropType == EmPropType.Equipment)
        {
            Gui.ShowEquipTip(prop, null, null, 0);
        }
        else
        {
            Gui.ShowPropTip(prop, null, null);
        }
    }
}
