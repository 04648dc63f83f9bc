/*
 * Drives one card of the ten-draw. Show stores the card's reward and sets its icon and frame.
 * StartMove flies the card into a five-by-two grid and, for a hero reward, picks the hero data and
 * shows either a new-hero frame or the piece count for a duplicate. Half a second later it asks
 * LotteryPanel to open the hero panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class LotteryTenFaControll : MonoBehaviour {
    public LotteryPanel Lp;//跳轉畫面用
    public UILabel Lab_count;//數量
    public UISprite Spr_icon;//icon、框
    public UISprite Spr_frame;
    private Reward m_reward;//道具資料
    private List<SerData.SerRedHeroData> m_srhd;//更多英雄資料
    private List<int> M_itemCounts;//碎片數量

    /// <summary>
    /// The card's position in the reward list, from 0 to 9.
    /// </summary>
    private int M_num;//第幾個了。


    private SerData.SerRedHeroData Srhd;//本抽到英雄資料
    /// <summary>
    /// True when the drawn hero is already owned, so it is shown as pieces.
    /// </summary>
    private bool m_newHeroPiece = false;//本抽到的碎片?

    public void Show(Reward reward,List<SerData.SerRedHeroData> srhd,int num,List<int> itemCounts)
    {
        M_itemCounts = itemCounts;
        M_num = num;
        m_newHeroPiece = false;
        // Per-draw state is cleared, because the same card object is reused for every ten-draw.
        Srhd = null;//重置資料
        m_reward = reward;
        m_srhd = srhd;

        Lab_count.text = reward.count.ToString();
        PropConfigItem pci = ConfigManager.GetConfig<PropConfigItem>(reward.item_id);
        // These three item IDs share one icon. All other IDs use the config icon.
        if(reward.item_id == 5500060 || reward.item_id == 5500061 || reward.item_id == 5500062 )
        {
            Spr_icon.spriteName = "5500060";
        }
        else
        {
            Spr_icon.spriteName = pci.Icon;
        }

        // IDs whose first four digits are 4200 get the framepis frame, and the rest get a frame
        // chosen by grade. The ID needs at least four digits.
        if (reward.item_id.ToString().Substring(0,4) == "4200")
        {
            Spr_frame.spriteName = "framepis";
        }
        else
        {
            Spr_frame.spriteName = "frame" + pci.Grade;
        }
    }

    public void StartMove()
    {
        Huandong();
        // Only hero rewards go on to the hero panel. Other rewards just animate.
        if(m_reward.is_general == 1)
        {
            if(m_srhd != null)
            {
                foreach (var item in m_srhd)
                {
                    // Keeps the last hero entry whose general_id matches this reward.
                    if (item.general_id == m_reward.item_id)
                    {
                        Srhd = item;
                    }
                }
            }     
            
            GameData.RedHeroData rhd = PlayerData.GetRedHero(m_reward.item_id);
            // A hero the player doesn't own yet gets a frame from its quality and updates
            // achievement 1. The count label is cleared.
            if(rhd == null)
            {
                if(Srhd != null)
                {
                    Spr_frame.spriteName = "frame" + Srhd.quality;
                    PlayerData.UpdateAchievement(1);
                }
                Lab_count.text = string.Empty ;
            }
            else
            {
                // An owned hero becomes pieces. The count label shows the pieces for its star
                // level; for example, 3 stars shows 30.
                Spr_frame.spriteName = "framepis";
                m_newHeroPiece = true;
                ModelConfigItem mci = ConfigManager.GetConfig<ModelConfigItem>(m_reward.item_id);//型態
                if (mci != null)
                {
                    Lab_count.text = GetHeroToPieces(mci.Star);
                }
                else
                {
                    Lab_count.text = string.Empty;
                }
            }
            // Delayed so the fly-in animation plays before the hero panel opens.
            Invoke("ShowTenHero", 0.5f);
        }
    }
    /// <summary>
    /// 每個星星分解可以得到的碎片數量
    /// </summary>
    /// <param name="starNum"></param>
    /// <returns></returns>
    private string GetHeroToPieces(int starNum)
    {
        switch (starNum)
        {
            case 1:
                return "10";
            case 2:
                return "20";
            case 3:
                return "30";
            case 4:
                return "50";
            case 5:
                return "100";
            default:
                // Star values outside 1 to 5 show ??? as the count.
                return "???";
        }
    }
    /// <summary>
    /// 影片效果後出現十連英雄
    /// </summary>
    private void ShowTenHero()
    {
        if (m_newHeroPiece)
        {
            int pieces;
            // Reads the piece count back from the label. For ??? or an empty label, TryParse gives
            // 0.
            int.TryParse(Lab_count.text, out pieces);
            Lp.ShowTenFaHero(m_reward.item_id, Srhd, m_newHeroPiece, pieces);
        }
        else
        {
            Lp.ShowTenFaHero(m_reward.item_id, Srhd, m_newHeroPiece, 0);
        }
    }

    private void Huandong()
    {
        // The GameObject name must be the card's integer index, 0 to 9, because it picks the slot.
        int num = int.Parse(name);
        transform.localPosition = new Vector3(0, 210, 0);
        TweenRotation.Begin(gameObject, 0.2f, new Vector3(0, 0f, 720), Tweener.Method.Linear);//旋轉
        TweenScale.Begin(gameObject, 0.15f, Vector3.one);
        // Five columns 98 apart from x -196, in two rows at y 100 and y 0. For example, card 7
        // gives x = -196 + 2 × 98 = 0 and y = 100 - 1 × 100 = 0.
        float  x = -196 + (num % 5 * 98f);
        float y = 100 - (num / 5 * 100);
        // Starts from (0, 210), spins 720 degrees in 0.2 seconds, scales up from zero and springs
        // into its slot.
        SpringPosition.Begin(gameObject, new Vector3(x, y, 0), 10);
    }

    private void OnDisable()
    {
        // Putting the card back at the start position with zero scale keeps it invisible until
        // Huandong scales it up again.
        transform.localPosition = new Vector3(0, 210, 0);
        transform.localScale = Vector3.zero;
    }
}
