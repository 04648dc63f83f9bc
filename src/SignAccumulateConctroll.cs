/*
 * One day card of the cumulative sign-in panel. Show stores the day's config and fills the card's
 * slots with its rewards. Gold, wine and gold2 each take the next free slot when positive, and
 * item ids fill the slots after them. Example: gold and gold2 set, wine 0 and two items fill slot
 * 0 with gold, slot 1 with gold2, and slots 2 and 3 with the items.
 */
using UnityEngine;
using ProtoBuf;
using System.Collections.Generic;

public class SignAccumulateConctroll : MonoBehaviour
{
    public BussinessInfoConfig M_BussinessInfoConfig;
    public GameObject[] Items;
    public UISprite[] Icon1;
    public UISprite[] Frame1;
    public GameObject[] Brt;

    public void Show(BussinessInfoConfig obj,Dictionary<string, BussinessReward> rewards)
    {

        // Stored before the key check, so the card keeps the config that OnClickLingqu reads even
        // when there is no reward entry.
        M_BussinessInfoConfig = obj;
        string a = obj.reward_id.ToString();
       
        if (!rewards.ContainsKey(a))
        {
            return;
        }
        int ItemCount = 0;
        if (rewards[a].gold > 0) {
            Icon1[ItemCount].spriteName = "5500003";
            Frame1[ItemCount].spriteName = "Sign_A13";
            Items[ItemCount].SetActive(true);
            ItemCount++;
        } 
        if (rewards[a].wine > 0) {

            Icon1[ItemCount].spriteName = "5500002";
            Frame1[ItemCount].spriteName = "Sign_A13";
            Items[ItemCount].SetActive(true);
            ItemCount++;
        } 
        if (rewards[a].gold2 > 0){
            Icon1[ItemCount].spriteName = "5500001";
            Frame1[ItemCount].spriteName = "Sign_A13";
            Items[ItemCount].SetActive(true);
            ItemCount++;

        } 
        if(rewards[a].item_ids!=null){
            // i walks the slots from the first free one while j - ItemCount indexes the item list,
            // so item k lands in slot ItemCount + k.
            for (int i = ItemCount, j = ItemCount; i < rewards[a].item_ids.Count + ItemCount; i++, j++){

                 Icon1[i].spriteName = rewards[a].item_ids[j - ItemCount];
                Frame1[i].spriteName = "Sign_A13";
                Items[i].SetActive(true);
                 
            }
        }
    }
}
