/*
 * Draws a rank badge: PlayerData maps the score to a RankConfigItem, sprite [0] shows its img at
 * the origin and sprite [1] its Num at GetDuanweiPos, with BigSmall inserted into both names.
 */
using UnityEngine;

public class RkDuanwei : MonoBehaviour
{
    public string BigSmall;
    public UISprite[] Spr_Icon_Num;

    public void Show(int zhangong)
    {
        RankConfigItem rank = PlayerData.GetRankConfigItem(zhangong);
        Spr_Icon_Num[0].transform.localPosition = Vector3.zero;
        Spr_Icon_Num[1].transform.localPosition = PlayerData.GetDuanweiPos(rank, BigSmall);
        Spr_Icon_Num[0].spriteName = "AllRankingList2_" + BigSmall + rank.img;
        Spr_Icon_Num[1].spriteName = "AllRankingList2_" + BigSmall + rank.Num;
        Spr_Icon_Num[0].MakePixelPerfect();
        Spr_Icon_Num[1].MakePixelPerfect();
    }
}
