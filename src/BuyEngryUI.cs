/*
 * Runs a popup for buying energy with ingots. Showing it turns on the buy button's collider after
 * half a second and loads the player's purchase count, from which the next purchase number and its
 * price are displayed. A click sends the purchase request, and the success callback charges that
 * same price, adds 60 energy, shows a confirmation and reloads the count. Show should be called
 * first, since its flag decides whether closing destroys the panel or returns to the main UI.
 */
using System.Collections;
using UnityEngine;
using LitJson;
using GameData;
public class BuyEngryUI : PopUIPanel
{
    public UISprite buyButton;
    public UILabel buyCount;
    public UILabel forGold;

    private bool m_isZhanchang;
    private BoxCollider m_btnBox;
    private int m_count;

    public void Show(bool bo = false)
    {
        m_isZhanchang = bo;
    }

    /// <summary>
    /// Waits for the cache to fetch the purchase count, then shows the next purchase as count plus
    /// one, priced at 10 plus 20 per purchase. With 2 earlier purchases it shows 3 and 70. A null
    /// count leaves the labels unchanged.
    /// </summary>
    IEnumerator TryShowBuyFoodUI()
    {
        var cache = AppRoot.GetInstance<CacheData>();

        yield return StartCoroutine(cache.WaitGetBuyEnergyCount());

        var count = CacheData.BuyFoodCount;
        if (count == null)
            yield break;
        m_count = count.Value + 1;
        buyCount.text = m_count.ToString();
        forGold.text = (10 + m_count * 20).ToString();
    }

    public override void OnUIShow(params object[] args)
    {
        m_btnBox = buyButton.GetComponent<BoxCollider>();
        Invoke("OpenBtnBox", 0.5f);
        base.OnUIShow(args);

        StartCoroutine(TryShowBuyFoodUI());

    }

    void OpenBtnBox()
    {
        m_btnBox.enabled = true;
    }

    protected override void OnClose()
    {
        base.OnClose();

        if (m_isZhanchang)
        {
            Destroy(gameObject);
        }
        else if (GameObject.Find("/MapController"))
        {
            Destroy(gameObject);
        }
        else 
        {
            Gui.ShowMainUI();
        }
    }

    public void buyHungerOnClick(GameObject sender)
    {
        var nm = AppRoot.GetInstance<NetworkManager>();
        nm.BuyEngry(OnBuySuccess);
    }

    void OnBuySuccess(GameResponseBase obj)
    {
		var cacheData = AppRoot.GetInstance<CacheData>();
		cacheData.Num_add((int)ConsumeNum_Enum.buyEnergy);

        // Recomputes the price from m_count, so the charge matches the price shown before the
        // reload below.
        var ingotDelta = 10 + m_count*20;
        PlayerCost cost = new PlayerCost
        {
            Ingot = ingotDelta,
        };
        PlayerData.Cost(cost);

        PlayerData.EnergyChange(60);

        var showWord = AppRoot.GetInstance<GameUIManager>();

        showWord.ShowWord(LocalizationManager.Instance.GATData.Get("BuyEngryUI.cs_0"), new Vector3(0.0f, 140.0f, 0.0f), new Vector3(0.0f, 200.0f, 0.0f), Color.green);
        StartCoroutine(TryShowBuyFoodUI());

    }

    public void BrtClose(GameObject sender)
    {
        Close();
    }
}
