/*
 * Fills one reward cell with an icon, a frame and a caption. A resource reward (ResPropData)
 * supplies its icon and name directly and gets a frame chosen by name length. Any other prop is
 * looked up in the prop config by RealID, and for one id the icon depends on PlayerData.Sex.
 */
using UnityEngine;

public class GetManyControll : MonoBehaviour
{
    /// <summary>
    /// 图标
    /// </summary>
    public UISprite Spr_icon;

    /// <summary>
    /// 框
    /// </summary>
    public UISprite Spr_frame;

    /// <summary>
    /// 文字（类型+数量）
    /// </summary>
    public UILabel Lab_des;

    /// <summary>
    /// Vip奖励标记
    /// </summary>
    public GameObject Vip;

    /// <summary>
    /// 显示资源和道具
    /// </summary>
    public void Show(GameData.IProp bpd, int count, bool vipReward = false)
    {
        // grp is null for anything that is not a resource prop, and that sends it to the config
        // branch below.
        var grp = bpd as GameData.ResPropData;
        // The VIP marker is only turned on in this method, never off.
        if (vipReward)
        {
            Vip.SetActive(true);
        }
        //资源物品
        if (grp != null)
        {
            // Names longer than 7 characters get frame6 and the rest get frame4, so a 5-character
            // name gets frame4.
            if (grp.Name.Length > 7)
                Spr_frame.spriteName = "frame6";
            else
                Spr_frame.spriteName = "frame4";

            Spr_icon.spriteName = grp.Icon;
            // On this branch the caption is only the name; the count is not added.
            Lab_des.text = grp.Name;
        }
        else
        {
            PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(bpd.RealID);
            // For this id the icon is "4999000" when Sex is 0 and "4999001" otherwise, even when
            // no config entry exists.
            if (bpd.RealID == "4999000")
            {
                //X斩
                if (PlayerData.Sex == 0)
                {
                    Spr_icon.spriteName = "4999000";
                }
                else
                {
                    Spr_icon.spriteName = "4999001";
                }
            }
            else if (config != null)
            {
                Spr_icon.spriteName = config.Icon;
            }
            if (config != null)
            {
                // Ids that start with "4200" or equal either special id use framepis; the others
                // use "frame" plus Grade, so grade 3 gives frame3. Substring(0, 4) needs an id of
                // at least four characters.
                if (config.ID.Substring(0, 4) == "4200" || config.ID == "4999000" || config.ID == "4999001")
                {
                    Spr_frame.spriteName = "framepis";
                }
                else
                {
                    Spr_frame.spriteName = "frame" + config.Grade;
                }
                // The caption is the name, "X" and the count, so a count of 2 gives "NameX2"; with
                // no config entry, frame and caption are left as they were.
                Lab_des.text = config.Name + "X" + count.ToString();
            }
        }
    }
}
