/*
 * Fills one row of the cross-server ranking reward list. Show marks the row as first place (crown
 * sprite and player name) or as a numbered rank, then ShowItems lays the rank's rewards into at
 * most four icon slots in a fixed order. Each slot's id is appended to m_itemid in the same order
 * the slots are filled. BrtClickLookChildInfo uses that list to map a clicked slot named "1" to
 * "4" back to its id and open an equipment or prop tip. General and currency slots have their
 * colliders switched off, while prop slots forward their events two levels up.
 */
#region using

using System.Collections.Generic;
using GameData;
using UnityEngine;

#endregion

/// <summary>
/// 跨服活动 排名
/// </summary>
public class Active7Control1 : MonoBehaviour
{
    public UILabel Name;
    /// <summary>
    /// Crown sprite for the first-place row; when it is shown the Rank label is blanked.
    /// </summary>
    public UISprite Frist;

    public UILabel   Rank;
    /// <summary>
    /// Parallel slot arrays: index i of Icon, Frame, Items and Counts all belong to the same reward
    /// slot, and ShowItems only uses indexes 0 to 3.
    /// </summary>
    public UISprite[] Icon;
    public UISprite[] Frame;
    public GameObject[] Items;
    public UILabel[] Counts;

    /// <summary>
    /// Reward ids in slot order, so index k is the id behind the slot that BrtClickLookChildInfo
    /// receives as name k+1.
    /// </summary>
    private readonly List<string> m_itemid = new List<string>();

    /// <summary>
    /// First place shows the player name and an empty rank; any other row blanks the name and shows
    /// the rank string. Rewards are drawn in both cases.
    /// </summary>
    public void Show(BussinessInfoConfig config , BussinessReward rewards , BussinessInfoRes obj2 , bool isfrist , string rank , string name)
    {
                if (isfrist)
                {
                    Name.text = name;
                    Frist.enabled = true;
                    Rank.text = string.Empty;
                }
                else
                {
                    Frist.enabled = false;
                    Name.text = string.Empty;
                    Rank.text = rank;
                }
                    ShowItems(rewards);
    }

    /// <summary>
    /// Fills slots left to right with the cursor i: the general unless it is null or "-1", then
    /// gold, wine and gold2 when above zero, then each prop id. Any step that would use slot index
    /// 4 returns and drops the rest. Example: gold 100, wine 0, gold2 50 and three prop ids fill
    /// slots 0 to 3 with gold, gold2, prop 1 and prop 2, and prop 3 is dropped.
    /// </summary>
    public void ShowItems(BussinessReward reward)
    {
        var i = 0;
        ModelConfigItem config;
        if (reward.general_id != "-1"&&reward.general_id != null)
        {
            if (i >= 4)
            {
                return;
            }
            config = ConfigManager.GetConfig<ModelConfigItem>(reward.general_id);
            Items[i].SetActive(true);
            Icon[i].spriteName = config.ID;
            // A general uses a fixed frame and shows no count.
            Frame[i].spriteName = "frame6";
            Counts[i].text = string.Empty;
            m_itemid.Add(reward.general_id);
            // With the collider off, a click on a general slot raises no tip.
            Items[i].GetComponent<Collider>().enabled = false;
            i++;
        }
        if (reward.gold > 0)
        {
            if (i >= 4)
            {
                return;
            }
            Items[i].SetActive(true);
            // Currency slots use a fixed icon id, and the same id is stored in m_itemid.
            Icon[i].spriteName = "5500003";
            Frame[i].spriteName = "frame1";
            Counts[i].text = reward.gold.ToString();
            m_itemid.Add("5500003");
            Items[i].GetComponent<Collider>().enabled = false;
            i++;
        }
        if (reward.wine > 0)
        {
            if (i >= 4)
            {
                return;
            }
            Items[i].SetActive(true);
            Icon[i].spriteName = "5500002";
            Frame[i].spriteName = "frame1";
            Counts[i].text = reward.wine.ToString();
            m_itemid.Add("5500002");
            Items[i].GetComponent<Collider>().enabled = false;
            i++;
        }
        if (reward.gold2 > 0)
        {
            if (i >= 4)
            {
                return;
            }
            Items[i].SetActive(true);
            Icon[i].spriteName = "5500001";
            Frame[i].spriteName = "frame1";
            Counts[i].text = reward.gold2.ToString();
            m_itemid.Add("5500001");
            Items[i].GetComponent<Collider>().enabled = false;
            i++;
        }
        if (reward.item_ids != null)
        {
            // j counts only prop ids, so counts[j] stays paired with item_ids[j] even after
            // currency slots have moved i ahead.
            var j = 0;
            foreach (var id in reward.item_ids)
            {
                if (i >= 4)
                {
                    return;
                }
                var config1 = ConfigManager.GetConfig<PropConfigItem>(id);
                Items[i].SetActive(true);
                Icon[i].spriteName = config1.Icon;
                // Ids starting with "4200" get a special frame. Other ids use "frame" plus the
                // prop's Grade, so Grade 3 gives "frame3".
                if (id.Substring(0, 4) == "4200")
                {
                    Frame[i].spriteName = "framepis";
                }
                else
                {
                    Frame[i].spriteName = "frame" + config1.Grade;
                }
                // When counts is null, the count label keeps its previous text.
                if (reward.counts != null)
                {
                    Counts[i].text = reward.counts[j];
                }
                m_itemid.Add(id);
                // Prop slots forward their events to this row's grandparent object.
                Items[i].GetComponent<UIForwardEvents>().target = transform.parent.parent.gameObject;
                i++;
                j++;
            }
        }
    }

    /// <summary>
    /// Maps slot names "1" to "4" onto m_itemid indexes 0 to 3; any other name does nothing. An id
    /// matching the currency ids tested here returns without a tip. Any other id is looked up as a
    /// prop: PropType 1 opens an equipment tip and any other type opens a prop tip, each built from
    /// a ModelPropData for that id.
    /// </summary>
    public void BrtClickLookChildInfo(GameObject sender)
    {
        switch (sender.name)
        {
            case "1":
                {
                    if (m_itemid[0] == "5500003" || m_itemid[0] == "5500002" || m_itemid[0] == "5500002")
                    {
                        return;
                    }
                    var uiManager = AppRoot.GetInstance<GameUIManager>();
                    var config = ConfigManager.GetConfig<PropConfigItem>(m_itemid[0]);
                    var data = new ModelPropData(m_itemid[0], 1, 1);
                    if (config.PropType == 1)
                    {
                        uiManager.ShowEquipTip(data, null, null, 0, 0);
                    }
                    else
                    {
                        uiManager.ShowPropTip(data, null, null, false, string.Empty);
                    }

                }
                break;
            case "2":
                {
                    if (m_itemid[1] == "5500003" || m_itemid[1] == "5500002" || m_itemid[1] == "5500002")
                    {
                        return;
                    }
                    var uiManager = AppRoot.GetInstance<GameUIManager>();
                    var config = ConfigManager.GetConfig<PropConfigItem>(m_itemid[1]);
                    var data = new ModelPropData(m_itemid[1], 1, 1);
                    if (config.PropType == 1)
                    {
                        uiManager.ShowEquipTip(data, null, null, 0, 0);
                    }
                    else
                    {
                        uiManager.ShowPropTip(data, null, null, false, string.Empty);
                    }

                }
                break;
            case "3":
                {
                    if (m_itemid[2] == "5500003" || m_itemid[2] == "5500002" || m_itemid[2] == "5500002")
                    {
                        return;
                    }
                    var uiManager = AppRoot.GetInstance<GameUIManager>();
                    var config = ConfigManager.GetConfig<PropConfigItem>(m_itemid[2]);
                    var data = new ModelPropData(m_itemid[2], 1, 1);
                    if (config.PropType == 1)
                    {
                        uiManager.ShowEquipTip(data, null, null, 0, 0);
                    }
                    else
                    {
                        uiManager.ShowPropTip(data, null, null, false, string.Empty);
                    }

                }
                break;
            case "4":
                {
                    if (m_itemid[3] == "5500003" || m_itemid[3] == "5500002" || m_itemid[3] == "5500002")
                    {
                        return;
                    }
                    var uiManager = AppRoot.GetInstance<GameUIManager>();
                    var config = ConfigManager.GetConfig<PropConfigItem>(m_itemid[3]);
                    var data = new ModelPropData(m_itemid[3], 1, 1);
                    if (config.PropType == 1)
                    {
                        uiManager.ShowEquipTip(data, null, null, 0, 0);
                    }
                    else
                    {
                        uiManager.ShowPropTip(data, null, null, false, string.Empty);
                    }

                }
                break;
        }
    }
}
