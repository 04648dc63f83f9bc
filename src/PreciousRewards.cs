/*
 * Shows the day's settlement of gold, wine and ingots and lets the player collect it once. The
 * button is disabled when all three are 0. Collecting credits the amounts, shows a message and
 * asks the server to record it, and the panel closes on the reply.
 */
using UnityEngine;

public class PreciousRewards : PopUIPanel
{
    /// <summary>
    /// 今日结算
    /// </summary>
    public UILabel Money;
    public UILabel Gold;
    public UILabel Jiu;
    public GameObject Get;

    private int m_gold;
    private int m_wine;
    private int m_goldb2;
    private NetworkManager m_net;
    public NetworkManager Network
    {
        get { return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>()); }
    }
    public void Show(int gold, int wine, int goldB2)
    {
        Money.text = gold.ToString();
        Jiu.text = wine.ToString();
        Gold.text = goldB2.ToString();
        m_gold = gold;
        m_wine = wine;
        m_goldb2 = goldB2;
        // The non-short-circuit & on bools gives the same result as &&. The button is greyed and
        // its collider disabled only when all three amounts are 0.
        if (m_gold == 0 & m_wine == 0 & m_goldb2 == 0)
        {
            Get.GetComponent<Collider>().enabled = false;
            Get.GetComponent<UISprite>().Greyed = true;
        }
    }

    public void OnBtnClick()
    {
        if (m_gold != 0 || m_wine != 0 || m_goldb2 != 0)
        {
            var c = new PlayerCost
            {
                Gold = -m_gold,
                Food = -m_wine,
                Ingot = -m_goldb2
            };
            PlayerData.Cost(c);
            var manager = AppRoot.GetInstance<GameUIManager>();
            manager.ShowWord("金貨＋" + m_gold + "、酒＋" + m_wine + "、元宝＋" + m_goldb2, new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
            // Zeroing the amounts before the server call means a second click does nothing.
            m_gold = m_wine = m_goldb2 = 0;
            StartCoroutine(Network.GetIncome(Income)); 
         }
    }
    private void Income(GetIncome getIncome)
    {
        Close();
    }
}
