/*
 * Fills one hero slot from either server data (SerRedHeroData) or a local Hero. targetGenerals
 * takes priority when both are passed, and nothing changes when both are null. Both branches pick
 * the portrait sprite, show Dead when hp is 0, set the quality frame and level, and turn on one
 * star object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 联盟军团战 武将禁用使用
/// </summary>
public class LegionHero : MonoBehaviour {

    public UISprite Img;
    public UISprite Icon;
    public GameObject Dead;
    public UILabel Lv;
    public List<GameObject> Star;
    public GameObject Blood;
    public UILabel Name;
    void Start()
    {
    }

    //显示武将信息
    public void ShowData(int hp, int sex, Hero he = null,SerData.SerRedHeroData targetGenerals = null)
    {
        // 武将信息
        if (targetGenerals != null)
        {
            //神将
            if (targetGenerals.general_id == 4999000)
            {
                // General id 4999000 picks its sprite base by sex: 0 gives 4999000, anything else
                // 4999001. For every id, a nonzero god_general_id appends an underscore, so id
                // 1203 with a god id gives "1203_".
                if (sex == 0)
                    Img.spriteName = targetGenerals.god_general_id != 0 ? "4999000_" : "4999000";
                else
                    Img.spriteName = targetGenerals.god_general_id != 0 ? "4999001_" : "4999001";
            }
            else
                Img.spriteName = targetGenerals.god_general_id != 0 ? string.Concat(targetGenerals.general_id,"_") : targetGenerals.general_id.ToString();

            if (hp == 0)
                Dead.SetActive(true);
            else
                Dead.SetActive(false);

            Icon.spriteName = "frame" + targetGenerals.quality;
            Lv.text = targetGenerals.level.ToString();

            int i = targetGenerals.star_level;
            // Only the star at position star_level - 1 is activated, so star_level must lie
            // between 1 and Star.Count; a star_level of 3 turns on Star[2] alone.
            Star[i - 1].SetActive(true);
        }
        // 武将信息
        else if (he != null)
        {
            //神将
            if (he.general_id == 4999000)
            {
                if (sex == 0)
                    Img.spriteName = he.god_general_id != 0 ? "4999000_" : "4999000";
                else
                    Img.spriteName = he.god_general_id != 0 ? "4999001_" : "4999001";
            }
            else
                Img.spriteName = he.god_general_id != 0 ? string.Concat(he.general_id, "_") : he.general_id.ToString();

            if (hp == 0)
                Dead.SetActive(true);
            else
                Dead.SetActive(false);

            Icon.spriteName = "frame" + he.general_quality;
            Lv.text = he.general_level;

            int i = he.star_level;
            Star[i - 1].SetActive(true);
        }
    }
}
