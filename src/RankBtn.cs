/*
 * When enabled, resets the toggle to the state OnClickMyRank sets: first child shown, second child
 * hidden, button sprites "27" and "30".
 */
using UnityEngine;

public class RankBtn : MonoBehaviour
{
    public GameObject Panel2;
    public GameObject[] Child;
    public UISprite[] Spr_btn;

    public void OnEnable()
    {
        Panel2.SetActive(true);
        Child[0].SetActive(true);
        Child[1].SetActive(false);
        Spr_btn[0].spriteName = "27";
        Spr_btn[0].MakePixelPerfect();
        Spr_btn[1].spriteName = "30";
        Spr_btn[1].MakePixelPerfect();
    }
}
