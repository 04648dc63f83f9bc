/*
 * Fills one VIP level's reward row of up to four slots from a VipDataConfigItem. It also sets the
 * claim button's sprite and collider from the panel's fetched list and the player's VIP level.
 */
using System;
using UnityEngine;

public class VipReward : MonoBehaviour
{
    /// <summary>
    /// 所有获奖物品
    /// </summary>
    public VipRewardChild[] Vrc;
    /// <summary>
    /// 领取按钮
    /// </summary>
    public GameObject Btn_lq;

    /// <summary>
    /// Only its M_FetchedInfo is read, to tell whether this level was claimed.
    /// </summary>
    public VipPanel2 M_vipPanel;

    public void Show(VipDataConfigItem vipConfig)
    {
        //一行4个
        int leng = vipConfig.realRes.Count;

        // Always four slots, so Vrc needs at least four elements. Slots past realRes or with type
        // "0" are hidden.
        for (int i = 0; i < 4; i++)
        {
            if (i < leng)
            {   
                if(vipConfig.realRes[i].type =="0")
                {
                    Vrc[i].gameObject.SetActive(false);
                }
                else
                {
                    Vrc[i].gameObject.SetActive(true);
                    Vrc[i].Show(vipConfig.realRes[i]);
                }
            }
            else
            {
                Vrc[i].gameObject.SetActive(false);
            }

            // The claim button is visible only when the first slot is shown.
            if (i == 0)
            {
                Btn_lq.SetActive(Vrc[i].gameObject.activeSelf);
            }
        }

        // The block below only fixes isFetchedFree; the level check that follows sets the final
        // button state.
        bool isFetchedFree = false;
        if (M_vipPanel.M_FetchedInfo == null)
        {
            Btn_lq.GetComponent<UISprite>().spriteName = "Vip2_34";
            Btn_lq.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            if (M_vipPanel.M_FetchedInfo.fetched != null &&
                M_vipPanel.M_FetchedInfo.fetched.Contains(int.Parse(vipConfig.ID)))
            {
                //已经领取免费
                Btn_lq.GetComponent<UISprite>().spriteName = "Vip2_35";
                Btn_lq.GetComponent<BoxCollider>().enabled = false;
                isFetchedFree = true;
            }
            else
            {
                Btn_lq.GetComponent<UISprite>().spriteName = "Vip2_34";
                Btn_lq.GetComponent<BoxCollider>().enabled = true;
            }
        }
        // A level at or below the player's VIP level is either claimed or claimable. A higher
        // level is disabled, so ID "3" with VipLevel 2 cannot be clicked.
        if (int.Parse(vipConfig.ID) <= PlayerData.VipLevel)
        {
            if (isFetchedFree)
            {
                Btn_lq.GetComponent<UISprite>().spriteName = "Vip2_35";
                Btn_lq.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                Btn_lq.GetComponent<BoxCollider>().enabled = true;
                UISprite temp0 = Btn_lq.GetComponent<UISprite>();
                temp0.spriteName = "Vip2_34";
            }
        }
        else
        {
            Btn_lq.GetComponent<BoxCollider>().enabled = false;
            UISprite temp0 = Btn_lq.GetComponent<UISprite>();
            temp0.spriteName = "Vip2_40";
        }

        // Resizes the button to its current sprite's native size, since the sprite may have
        // changed.
        Btn_lq.GetComponent<UISprite>().MakePixelPerfect();

    }
}
