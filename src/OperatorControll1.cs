/*
 * Shows one reward row of an activity. Type 3 entries are compared with player level and type 4
 * entries with a day count, and the result turns on one of three M_State markers. The row then
 * fills up to four OperatorItem slots with currencies followed by listed items. OnClickEquip opens
 * a prop tip for a clicked item slot.
 */
using UnityEngine;
public class OperatorControll1 : MonoBehaviour
{
    public UIForwardEvents M_ufe;
    public OperatorItem[] M_Items;
    public GameObject[] M_State;
    public UILabel Lab_des;
    public BussinessInfoConfig M_bs_config;
    public UISprite Spr_bg;
    public void Show(BussinessInfoConfig bs_config,BussinessReward bs_reward,BussinessInfoRes bs_infos)
    {
        M_bs_config = bs_config;
        // For type 3, M_State[1] shows when level_info already holds this object's name. Otherwise
        // M_State[0] shows once PlayerData.Lv reaches done_value and M_State[2] shows below it. A
        // null level_info is treated like a missing key.
        if (bs_config.type == 3)
        {
            if (bs_infos.level_info != null)
            {
                if (bs_infos.level_info.ContainsKey(this.name))
                {
                    M_State[1].SetActive(true);
                }
                else
                {
                    if (PlayerData.Lv >= bs_config.done_value)
                    {
                        M_State[0].SetActive(true);
                    }
                    else
                    {
                        M_State[2].SetActive(true);
                    }
                }
            }
            else
            {
                if (PlayerData.Lv >= bs_config.done_value)
                {
                    M_State[0].SetActive(true);
                }
                else
                {
                    M_State[2].SetActive(true);
                }
            }
            Lab_des.text = bs_config.done_value + "に達した報酬";
        }
        else if (bs_config.type == 4)
        {
            // Type 4 swaps the background, looks for done_value as text among the server_info
            // keys, and otherwise compares the current day with done_value. It sets BoolDay on the
            // RedPointManager to true when M_State[0] is chosen and to false when the key is
            // present.
            Spr_bg.spriteName = "ab2";
            Spr_bg.MakePixelPerfect();
            RedPointManager _rpm = AppRoot.GetInstance<RedPointManager>();
            if (bs_infos.server_info != null)
            {                
                if (bs_infos.server_info.ContainsKey(bs_config.done_value.ToString()))
                {
                    M_State[1].SetActive(true);
                    _rpm.BoolDay = false;
                }
                else
                {
                    if (bs_infos.day == bs_config.done_value)
                    {
                        M_State[0].SetActive(true);
                        _rpm.BoolDay = true;
                    }
                    else
                    {
                        M_State[2].SetActive(true);
                    }
                }
            }
            else
            {
                if (bs_infos.day == bs_config.done_value)
                {
                    M_State[0].SetActive(true);
                    _rpm.BoolDay = true;
                }
                else
                {
                    M_State[2].SetActive(true);
                }
            }
            Lab_des.text = bs_config.done_value + "日目";
        }
        // start is the next free slot. Gold, wine and gold2 each take a slot, in that order, only
        // when positive, so the first listed item goes right after them.
        int start = 0;
        if (bs_reward.gold > 0)
        {
            M_Items[start].gameObject.SetActive(true);
            // Amounts of 10000 or more are divided by 10000 and followed by the localized wan
            // word, so 25000 shows as 2.5 with that word.
            if (bs_reward.gold >= 10000)
            {
                M_Items[start].Show("5500003", (bs_reward.gold/10000f)+LocalizationManager.GetShowWord("wan"));
            }
            else
            {
                M_Items[start].Show("5500003", bs_reward.gold.ToString());
            }
            start++;
        }
        if (bs_reward.wine > 0)
        {
            M_Items[start].gameObject.SetActive(true);
            if (bs_reward.wine >= 10000)
            {
                M_Items[start].Show("5500002", (bs_reward.wine / 10000f) + LocalizationManager.GetShowWord("wan"));
            }
            else
            {
                M_Items[start].Show("5500002", bs_reward.wine.ToString());
            }
            start++;
        }
        if (bs_reward.gold2 > 0)
        {
            M_Items[start].gameObject.SetActive(true);
            if (bs_reward.gold2 >= 10000)
            {
                M_Items[start].Show("5500001", (bs_reward.gold2 / 10000f) + LocalizationManager.GetShowWord("wan"));
            }
            else
            {
                M_Items[start].Show("5500001", bs_reward.gold2.ToString());
            }
            start++;
        }
        int count1, i;
        if (bs_reward.item_ids != null)
        {
            // count1 is one past the last filled slot. Slot i shows item_ids[i - start] with
            // counts[i - start], so counts must hold at least as many entries as item_ids, and
            // count1 must not exceed M_Items.Length.
            count1 = bs_reward.item_ids.Count + start;
            for (i = start; i < count1; i++)
            {
                M_Items[i].gameObject.SetActive(true);
                M_Items[i].Show(bs_reward.item_ids[i - start], bs_reward.counts[i - start].ToString());
            }
            // Slots left over from an earlier Show are hidden only here, so when item_ids is null
            // they keep their previous state.
            CloseNextItem(count1);
            
        }

    }
    /// <summary>
    /// Hides M_Items[num] through M_Items[3]. With num 2 it hides slots 2 and 3, and with num 4 or
    /// more it hides nothing.
    /// </summary>
    void CloseNextItem(int num)
    {
        for (int i = 0; i < 4; i++)
        {
            if (num <= 3)
            {
                M_Items[num].gameObject.SetActive(false);
                num++;
            }
            else
            {
                
                break;
            }
        }
    }
    /// <summary>
    /// The three sprite ids that Show uses for gold, wine and gold2 open no tip. Any other icon is
    /// matched against every PropConfig entry, and the last entry whose Icon equals the sprite name
    /// supplies the prop id. The tip is shown only when a config is found for that id.
    /// </summary>
    public void OnClickEquip(GameObject sender)
    {
        string propid=string.Empty;
        string name = ObjectHelp.GetChildComponent<UISprite>(sender.transform, "spicon").spriteName;
        if(name == "5500003"||name == "5500002"||name == "5500001")
        {
            return;
        }
        PropConfig pc = ConfigManager.GetConfigs<PropConfig>();
        foreach (PropConfigItem pci in pc.Datas)
        {
            if(pci.Icon == name)
            {
                propid = pci.ID;
            }
        }
        PropConfigItem pcItem = ConfigManager.GetConfig<PropConfigItem>(propid);
        // The lbcount text must parse as an integer, or int.Parse throws.
        int count = int.Parse(ObjectHelp.GetChildComponent <UILabel> (sender.transform, "lbcount").text);
        if(pcItem != null)
        {
            GameData.ModelPropData mpd = new GameData.ModelPropData(propid,count,pcItem.Grade);
            GameUIManager gumng= AppRoot.GetInstance<GameUIManager>();
            gumng.ShowPropTip(mpd, null, null, false, string.Empty);
           
        }

    }
}
