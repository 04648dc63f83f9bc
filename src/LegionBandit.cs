/*
 * Runs a paid draw panel. Show fills the remaining-count and price labels, OnBtnClick locks the
 * controls and checks the count and gold before sending the network request, and Cateran handles
 * the reply. On a normal reply Cateran charges gold and grants the first returned item, and
 * ShowGetPropPanel unlocks the controls after a delay; on a reset reply it shows a message and
 * unlocks them at once. _onClick, the Btn and Click colliders, and CacheData.CateranCount are
 * shared across these steps, and the count drops by one on every reply.
 */
using UnityEngine;
using System.Collections;
using LinKingLib;

public class LegionBandit : PopUIPanel
{
    private NetworkManager m_net;
    public NetworkManager Network
    {
        get
        {
            return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>());
        }
    }

    public UILabel Num;
    public UILabel Money;
    public GameObject Btn;
    public GameObject Click;
    private int m_num;
    private int _coutn;
    private bool _onClick = true;

    #region
    void Start()
    {

    }

    /// <summary>
    /// Price grows as the remaining count falls, following 5000 + (10 - count) * 5000, so a count
    /// of 10 costs 5000 and a count of 7 costs 20000.
    /// </summary>
    public void Show(int num)
    {
        CacheData cacheData = AppRoot.GetInstance<CacheData>();
        Num.text = num.ToString();
        m_num = num;
        Money.text = (5000 + (10 - cacheData.CateranCount) * 5000).ToString();
    }

    public void OnBtnClick(GameObject sender)
    {
        CacheData cacheData = AppRoot.GetInstance<CacheData>();
        GameUIManager gameUI = AppRoot.GetInstance<GameUIManager>();
        Click.GetComponent<Collider>().enabled = false;
        // _onClick blocks a second request while one is in flight; each refusal branch below
        // restores the button, the Click collider and the flag so the player can try again.
        if (_onClick == true)
        {
            sender.GetComponent<UISprite>().Greyed = true;
            sender.GetComponent<Collider>().enabled = false;
            _onClick = false;

            if (cacheData.CateranCount > 0)
            {
                // _coutn is kept in a field because Cateran charges the price computed here, not
                // one recomputed after the reply.
                _coutn = 10 - cacheData.CateranCount;
                if (PlayerData.Gold >= (5000 + _coutn * 5000))
                {
                    StartCoroutine(Network.Cateran(Cateran));
                }
                else
                {
                    sender.GetComponent<UISprite>().Greyed = false;
                    sender.GetComponent<Collider>().enabled = true;
                    Click.GetComponent<Collider>().enabled = true;
                    _onClick = true;
                    gameUI.ShowWord("" + LocalizationManager.Instance.GATData.Get("LegionBandit.cs_0") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
                }
            }
            else
            {
                sender.GetComponent<UISprite>().Greyed = false;
                sender.GetComponent<Collider>().enabled = true;
                _onClick = true;
                Click.GetComponent<Collider>().enabled = true;
                gameUI.ShowWord("" + LocalizationManager.Instance.GATData.Get("LegionBandit.cs_1") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
            }

        }
    }

    public void Cateran(LotteryRes legionInterFace)
    {
        CacheData cacheData = AppRoot.GetInstance<CacheData>();
        GameUIManager gameUI = AppRoot.GetInstance<GameUIManager>();
        // CateranCount still holds its pre-draw value here, so Money is computed from it before
        // the decrement at the end of this method.
        if (legionInterFace.isReset == false)
        {
            Money.text = (5000 + (10 - cacheData.CateranCount) * 5000).ToString();

            PlayerCost playCecome;
            playCecome = new PlayerCost();
            playCecome.Gold = 5000 + _coutn * 5000;
            PlayerData.Cost(playCecome);
            GameData.BagPropData item = new GameData.BagPropData(legionInterFace.items[0]);

            PlayerData.AddProp(new SerData.SerBagPropData[] { legionInterFace.items[0] });

            StartCoroutine(ShowGetPropPanel(item, legionInterFace.itemCounts[0]));
        }
        else
        {
            gameUI.ShowWord("" + LocalizationManager.Instance.GATData.Get("LegionBandit.cs_2") + "" + LocalizationManager.Instance.GATData.Get("LegionBandit.cs_0") + LocalizationManager.Instance.GATData.Get("LegionBandit.cs_3") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
            Btn.GetComponent<UISprite>().Greyed = false;
            Btn.GetComponent<Collider>().enabled = true;
            Click.GetComponent<Collider>().enabled = true;
            _onClick = true;
            // HeroHp may be null, so it is cleared only when present.
            if (cacheData.HeroHp != null)
            {
                cacheData.HeroHp.Clear();
            }

        }
        // Runs after both branches, so a reset reply also lowers the count by one.
        cacheData.CateranCount--;
        Num.text = cacheData.CateranCount.ToString();
    }

    private IEnumerator ShowGetPropPanel(GameData.BagPropData item, int count = 0)
    {
        // The 0.8-second wait delays the reward panel, and the controls stay locked until it has
        // been shown.
        yield return new WaitForSeconds(0.8f);
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowGetPropPanel(item, null, null, string.Empty, string.Empty, count);
        Click.GetComponent<Collider>().enabled = true;
        _onClick = true;
        Btn.GetComponent<UISprite>().Greyed = false;
        Btn.GetComponent<Collider>().enabled = true;
    }
    #endregion
}
