/*
 * Fills one sweep row with up to five drop icons, framed by grade from PropConfigItem, then writes
 * the count labels from itemsCount.
 */
using UnityEngine;
using SerData;

/// <summary>
/// 10连扫荡获得道具包
/// </summary>
public class SweeptenItems : MonoBehaviour
{
    //掉落图标
    public UISprite[] Spr_icons;
    //掉落边框
    public UISprite[] Spr_frames;
    //掉落数量
    public UILabel[] Lab_counts;

    public void Show(ItemInfos item_infos)
    {
        if (item_infos != null)
        {
            int i = 0;
            foreach (var item in item_infos.items)
            {
                // Only the first five items get a slot, though i keeps counting. Slots beyond the
                // item count keep whatever state they had.
                if (i < 5)
                {
                    Spr_icons[i].transform.parent.gameObject.SetActive(true);
                    PropConfigItem itemCfg = ConfigManager.GetConfig<PropConfigItem>(item.item_id);
                    // With no config for the item, the slot is still shown but its sprites are
                    // left unchanged.
                    if (itemCfg != null)
                    {
                        Spr_icons[i].spriteName = itemCfg.Icon;
                        Spr_frames[i].spriteName = "frame" + itemCfg.Grade;
                    }
                }
                i++;
            }
            // Counts are filled by index, separately from items. Lab_counts must hold at least
            // itemsCount.Count labels.
            int max = item_infos.itemsCount.Count;
            for (int j = 0; j < max; j++)
            {
                Lab_counts[j].text = item_infos.itemsCount[j].ToString();
            }
        }
    }
}
