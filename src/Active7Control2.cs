/*
 * Fills one row of the cross-server ranking list: place 1 shows the crown sprite instead of a
 * number, any other place shows its number, and every row shows the entry's name and integral
 * score.
 */
#region using

using GameData;
using LitJson;
using UnityEngine;

#endregion

/// <summary>
/// 跨服 聚宝盆 的内容
/// </summary>
public class Active7Control2 : MonoBehaviour
{
    public UILabel Rank;
    public UILabel Name;
    public UILabel Score;
    public UISprite Frist;

    public void Show(int num, CostRankList value)
    {
        if (num == 1)
        {
            Frist.enabled = true;
            Rank.text = string.Empty;
            Name.text = value.r_name;
            Score.text = value.integral.ToString();
        }
        else
        {
            Frist.enabled = false;
            Rank.text = num.ToString();
            Name.text = value.r_name;
            Score.text = value.integral.ToString();
        }
    }
}
