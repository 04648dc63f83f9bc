/*
 * Plays the ten-draw result. Show fills up to ten cards and the guaranteed reward, applies the
 * returned item counts to the bag, and then reveals one card every 0.55 seconds. A card that gives
 * a hero makes LotteryPanel call StopGo. GoAgain later continues from the same card, because the
 * counter is only reset in Show.
 */
using UnityEngine;

public class LotteryTenFa : MonoBehaviour {
    public GameObject M_texiao;//每一張牌會有的
    public LotteryTenFaControll[] Ltfc;//十個牌
    public GameObject Two_btn;//再來一次、關閉按鍵

    /// <summary>
    /// Index of the next card to reveal, from 0 to 10. It is reset only in Show.
    /// </summary>
    private int m_showNum;//開啟牌計數

    public UISprite Spr_must;
    public UISprite Spr_frame2;
    public UILabel Lab_mustName;
    public UILabel Lab_mustCount;

    public void Show(LotteryRes lRes)
    {
        // The guaranteed reward is only shown when the reply includes it and its config is found.
        // Its parent object stays hidden until the last card is revealed.
        if (lRes.rwd_must != null)
        {
            int mustId = lRes.rwd_must.item_id;
            PropConfigItem pci = ConfigManager.GetConfig<PropConfigItem>(mustId);
            if (pci != null)
            {
                Spr_must.spriteName = pci.Icon;
                Spr_frame2.spriteName = "frame" + pci.Grade;
                Lab_mustName.text = pci.Name;
                Lab_mustCount.text = lRes.rwd_must.count.ToString();
            }
        }
        Two_btn.SetActive(false);
        m_showNum = 0;
        int i = 0;
        foreach (var item in lRes.rewards)
        {
            // Only the first ten rewards get a card; any further rewards are skipped.
            if (i<10)
            {
                Ltfc[i].Show(item, lRes.generals, i, lRes.itemCounts);
            }
            i++;
        }

        if(lRes.items != null)
        {
            foreach(var item in lRes.items)
            {
                // A bag slot that already exists at that b_index has its count set to the returned
                // total. Otherwise the item is added as new.
                GameData.BagPropData gdbpd = PlayerData.GetPropByIndex(item.b_index);
                if(gdbpd != null)
                {
                    PlayerData.PropCountChangeTo(gdbpd, item.item_count);
                }
                else
                {
                    PlayerData.AddProp(new SerData.SerBagPropData[] { item });
                }
            }
        }


        InvokeRepeating("Gogogo", 0.05f, 0.55f);
    }

    /// <summary>
    /// 9廷會叫主面板呼叫
    /// </summary>
    public void GoAgain()
    {
        // Restarts the timer without resetting m_showNum, so the reveal resumes from the card it
        // stopped at.
        InvokeRepeating("Gogogo", 0.05f, 0.55f);

    }

    private void Gogogo()
    {
        // The eleventh tick comes after all ten cards are out. It shows the guaranteed reward and
        // the two buttons and stops the timer.
        if (m_showNum == 10)
        {
            Spr_must.transform.parent.gameObject.SetActive(true);
            CancelInvoke("Gogogo");
            Two_btn.SetActive(true);
            return;
        }
        // Turning the effect off and on again restarts it for each card.
        M_texiao.SetActive(false);
        M_texiao.SetActive(true);
        Ltfc[m_showNum].gameObject.SetActive(true);
        Ltfc[m_showNum].StartMove();
        m_showNum++;
    }
    /// <summary>
    /// 能用的話再說
    /// </summary>
    public void StopGo()
    {
        if (IsInvoking("Gogogo"))
        {
            CancelInvoke("Gogogo");
        }
    }

    public void OnDisable()
    {
        // Hides the guaranteed reward whenever the panel closes, so the next Show starts with it
        // hidden.
        Spr_must.transform.parent.gameObject.SetActive(false);
    }
}
