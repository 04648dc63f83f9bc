/*
 * Fills the arena result popup from a fight outcome and the new and previous rank strings, and
 * shows or hides its widgets to match. Show compares the passed ranks with CacheData.NowRank and
 * CacheData.MaxRank to decide which differences are displayed. It charges the gold amount through
 * PlayerData.Cost on every call. The button handler reloads the arena scene.
 */
using UnityEngine;

public class JjcResults : PopUIPanel
{
    public GameObject Tip;
    public GameObject Tip2;
    public UILabel MyCpm;
    public UILabel Money;
    public UILabel Gold;
    public UILabel Maxrank;
    public UIImageLabel OlderRank;
    public UIImageLabel NowRank;
    public GameObject Kuohao;
    public GameObject Yuanbao;
    public GameObject Win;
    public GameObject Lost;
    public GameObject Max_Up;
    public GameObject Older;
    public GameObject Now;
    public GameObject OlderNull;

    public void Show(int fightResult, string mycpm, string money, string gold, string max_Rank)
    {
        CacheData cacheData = AppRoot.GetInstance<CacheData>();
        // This is the difference between the new rank and the cached one; for example, mycpm 40
        // with a cached NowRank of 55 gives -15, which is shown as 15.
        int paiming = int.Parse(mycpm) - cacheData.NowRank;

        if(fightResult == 1)
        {
            // A cached rank of 0 hides the bracket, the old-rank pieces and the Now object, and
            // shows only the rank difference and the rewards.
            if(cacheData.NowRank == 0)
            {
                Kuohao.SetActive(false);
                Older.SetActive(false);
                OlderNull.SetActive(false);
                MyCpm.text = Mathf.Abs(paiming).ToString();
                Now.SetActive(false);
                Gold.text = money;
                Money.text = gold;
            }
            else
            {
                // A positive difference hides the Now object and leaves MyCpm untouched; zero or a
                // negative difference writes its absolute value to MyCpm.
                if(paiming > 0)
                {
                    Now.gameObject.SetActive(false);
                }
                else 
                {
                    MyCpm.text = Mathf.Abs(paiming).ToString();
                }
                // The max-rank gain is shown only when the cached MaxRank exceeds max_Rank, so 30
                // against 20 shows 10; otherwise the gain, ingot and tip widgets are hidden and
                // OlderNull is shown.
                if(cacheData.MaxRank <= int.Parse(max_Rank))
                {
                    Kuohao.SetActive(false);
                    Older.SetActive(false);
                    Gold.gameObject.SetActive(false);
                    OlderNull.SetActive(true);
                    Yuanbao.SetActive(false);
                    Tip.SetActive(false);
                    Tip2.SetActive(false);
                }
                else
                {
                    Maxrank.text = (cacheData.MaxRank - int.Parse(max_Rank)).ToString();
                }
                
                Gold.text = money;
            }

            Lost.SetActive(false);
            Win.SetActive(true);
            Money.text = gold;
        }
        else
        {
            Money.text = gold;
            Lost.SetActive(true);
            Win.SetActive(false);
        }
        PlayerCost playercost = new PlayerCost();
        {
            // The gold argument is negated and sent to PlayerData.Cost on both win and loss;
            // int.Parse throws on text that is not a number.
            playercost.Gold = -int.Parse(gold);
            PlayerData.Cost(playercost);
            OlderRank.Text = max_Rank;
            NowRank.Text = mycpm;
        }
    }

    public void OnBtnClick()
    {
        GameManager.LoadLevel("Game_Jjc", false, false);
    }
}
