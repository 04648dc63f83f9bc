/*
 * Fills a fixed row of reward slots from one BussinessReward. The order is a general, then gold,
 * wine, gold2, and then each listed item, with each part taking the next slot and activating it.
 * Resource amounts of 10000 or more are shown in units of ten thousand followed by a localized
 * word.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnfantDePremierRecharge : MonoBehaviour
{
    public UISprite[] Icon;
    public UISprite[] Frame;
    public GameObject[] List; 
    public UILabel[] Count;

    /// <summary>
    /// Index of the next free slot, shared by every part. It is never reset, so a second Show call
    /// continues after the slots already used. The four arrays need at least as many entries as the
    /// reward has parts.
    /// </summary>
    private int m_i = 0;
    private float m_resnum = 0;

    public void Show(BussinessReward item)
    {
        if (item == null)
            return;
        {
            if (item.general_id != null)
            {
                List[m_i].SetActive(true);
                PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(item.general_id);
                Icon[m_i].spriteName = config.Icon;
                // The general's slot shows no count.
                Frame[m_i].spriteName = "frame6";
                Count[m_i].text = string.Empty;
                m_i++;
            }

            if (item.gold > 0)
            {
                List[m_i].SetActive(true);
                Icon[m_i].spriteName = "5500003";
                Frame[m_i].spriteName = "frame4";
                // For example, gold 25000 is divided by 10000f and shown as 2.5 followed by the
                // "wan" word, while 9999 is shown as 9999.
                if (item.gold >= 10000)
                {
                    m_resnum = item.gold / 10000f;
                    Count[m_i].text = m_resnum + LocalizationManager.GetShowWord("wan");
                }
                else
                {
                    Count[m_i].text = item.gold.ToString();
                }

                m_i++;
            }

            if (item.wine > 0)
            {
                List[m_i].SetActive(true);
                Icon[m_i].spriteName = "5500002";
                Frame[m_i].spriteName = "frame4";
                if (item.wine >= 10000)
                {
                    m_resnum = item.wine / 10000f;
                    Count[m_i].text = m_resnum + LocalizationManager.GetShowWord("wan");
                }
                else
                {
                    Count[m_i].text = item.wine.ToString();
                }

                m_i++;
            }

            if (item.gold2 > 0)
            {
                List[m_i].SetActive(true);
                Icon[m_i].spriteName = "5500001";
                Frame[m_i].spriteName = "frame4";
                if (item.gold2 >= 10000)
                {
                    m_resnum = item.gold2 / 10000f;
                    Count[m_i].text = m_resnum + LocalizationManager.GetShowWord("wan");
                }
                else
                {
                    Count[m_i].text = item.gold2.ToString();
                }

                m_i++;
            }

            if (item.item_ids != null)
            {
                int k = 0;
                foreach (string items in item.item_ids)
                {
                    List[m_i].SetActive(true);
                    PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(items);
                    Icon[m_i].spriteName = config.Icon;
                    // Items whose ID starts with "4200", plus two listed IDs, use the "framepis"
                    // frame. All others use "frame" followed by their grade. Substring(0, 4) needs
                    // IDs of at least four characters.
                    if (config.ID.Substring(0, 4) == "4200" || config.ID == "4999000" || config.ID == "4999001")
                    {
                        Frame[m_i].spriteName = "framepis";
                    }
                    else
                    {
                        Frame[m_i].spriteName = "frame" + config.Grade;
                    }

                    // counts is read in step with item_ids through k, so it must have at least as
                    // many entries. Its strings are shown as they are.
                    Count[m_i].text = item.counts[k];
                    m_i++;
                    k++;
                }
            }
        }
    }
}
