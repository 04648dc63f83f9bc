/*
 * Shows one arena unit's portrait and rage bar. Init binds an ArenaNode, chooses the icon sprite
 * and starts a once-per-second poll. The poll fills the bar from the node's Angry value and plays
 * the full-rage effect only at exactly 100. When Hp reaches 0 it greys the icon and stops polling.
 */
using UnityEngine;
using GameData;

public class ArenaHeroPanel : MonoBehaviour
{
    public UISprite AngrySlide;
    public UISprite IconSprite;
    public GameObject Eff;
    public Animator Ani;

    private ArenaNode bandingNode;


    /// <summary>
    /// 初始化绑定的节点
    /// </summary>
    /// <param name="aNode"></param>
    public void Init(ArenaNode aNode)
    { 
       bandingNode = aNode;
       gameObject.SetActive(true);
       AngrySlide.fillAmount = 1;

       //这段代码用于使用白头像的情况
       string tern = aNode.IconID;
       // An ID containing "110" has its last character replaced by "0", e.g. "1101" becomes
       // "1100".
       if (tern.Contains("110"))
       {
           tern = tern.Remove(tern.Length -1);
           tern += "0";
       }
       //神将的头像特殊处理
       if (aNode.GodId > 0)
           IconSprite.spriteName = tern + "_";
       else
           IconSprite.spriteName = tern;
       // Runs CheckAngry at once and then every second until the node's Hp is 0.
       InvokeRepeating("CheckAngry", 0, 1); 
    }
    private void CheckAngry()
    {
        if (bandingNode != null)
        {
            if (bandingNode.Hp == 0)
            {
                IconSprite.Greyed = true;
                AniActive(false);
                CancelInvoke("CheckAngry");
                return;
            }
            float fillAmount = 0;
                fillAmount = (float)bandingNode.Angry / 100.0f;
            AngrySlide.fillAmount = fillAmount;
            if (fillAmount == 1)
            {
                AniActive(true);
            }
            else
            {
                AniActive(false);
            }
        }
    }
    private void AniActive(bool isAct)
    {
        Eff.SetActive(isAct);
        Ani.enabled = isAct;
    }
}
