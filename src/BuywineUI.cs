/*
 * Runs a popup that buys 10000 food for ingots, up to five purchases. The purchase count is loaded
 * when the popup shows and again after each success, and the next purchase number and its price
 * are displayed from it. A click flag blocks further clicks until 1.5 seconds after either the
 * limit message or a successful purchase.
 */
using System.Collections;
using UnityEngine;
using LitJson;
using GameData;
public class BuywineUI : PopUIPanel
{
    public GameObject buyButton;
    public UILabel buyCount;
    public UILabel forFood;
    private int m_buyCount;
    private GameUIManager m_showword;
    private BoxCollider m_btnBox;
    private bool m_click = true;
    internal override void Awake()
    {
        m_showword = AppRoot.GetInstance<GameUIManager>();
        base.Awake();
    }

    public void buywineUIOnClick()
    {
        // m_click is cleared here and set again only by the delayed wineinvoke, so clicks made
        // between a request and that reset are ignored.
        if (m_click)
        {
            m_click = !m_click;
            if (this.m_buyCount >= 5)
            {
                m_showword.ShowWord(LocalizationManager.GetShowWord("Dissatisfy"), new Vector3(0f, 150f, 0f), new Vector3(0f, 250f, 0f), Color.red);

                Invoke("wineinvoke", 1.5f);
                return;
            }

            var nm = AppRoot.GetInstance<NetworkManager>();
            nm.BuyWine(OnBuySuccess);
        }
    }

    IEnumerator TryBuyWine()
    {
        var wche= AppRoot.GetInstance<CacheData>();
        yield return StartCoroutine(wche.WaiBuyWineCount());

        // Price is 25 plus 5 per earlier purchase, so after 2 purchases the labels show 3 and 35.
        m_buyCount = CacheData.BuyWineCount.Value;
        buyCount.text = (m_buyCount+1).ToString();
        forFood.text = (25+ this.m_buyCount*5).ToString();
        Debug.Log("count : " + buyCount.text + "ingot : {1}" + forFood.text);
    }


    public override void OnUIShow(params object[] args)
    {
        m_btnBox = buyButton.GetComponent<BoxCollider>();
        Invoke("OpenBtnBox", 0.5f);
        base.OnUIShow(args);
        Debug.Log(LocalizationManager.Instance.GATData.Get("BuywineUI.cs_0"));
        StartCoroutine(TryBuyWine());
    }

    void OpenBtnBox()
    {
        this.m_btnBox.enabled = true;
    }

    /// <summary>
    /// Toggles rather than sets, so it restores clicking only because each call is scheduled after
    /// a click has cleared the flag.
    /// </summary>
    void wineinvoke()
    {
        m_click = !m_click;
    }
    void OnBuySuccess(GameResponseBase obj)
    {
        PlayerCost cost = new PlayerCost();

        // The negative Food value goes with the GetFood message below, which reports 10000 food
        // gained.
        cost.Food = -10000;
        cost.Ingot = 25 + this.m_buyCount * 5;

        PlayerData.Cost(cost);

        Invoke("wineinvoke", 1.5f);

        string GetFood = string.Format(LocalizationManager.GetShowWord("GetFood"), 10000);
        m_showword.ShowWord(GetFood, Color.green);

        StartCoroutine(TryBuyWine());

    }

    public void BrtClose(GameObject obj)
    {

        Debug.Log(LocalizationManager.Instance.GATData.Get("BuywineUI.cs_1"));
        Close();
        Gui.ShowMainUI();
    }
 
}
