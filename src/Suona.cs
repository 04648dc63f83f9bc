/*
 * Panel for typing and sending a broadcast notice. Update keeps the placeholder and the
 * remaining-character count in step with the text. The send button posts the text through
 * NetworkManager.SendNotice, and on reply 100 Ingot is deducted locally, a confirmation is shown
 * and the panel closes.
 */
using UnityEngine;
 
public class Suona : SUIMaskPanel {


    public UILabel Des;

    public UILabel Count;

    public GameObject Bg;

    public UIInput Input;

    private string m_tmpdes;

    NetworkManager m_net;

    internal override void Awake()
    {
        base.Awake();
        m_net = AppRoot.GetInstance<NetworkManager>();
    }

    public void Show()
    {
         
    }


    public void BrtClickSend()
    {
        m_tmpdes = Des.text;
        // Empty text shows a warning word and sends nothing.
        if (m_tmpdes == string.Empty)
        {
            GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
            gameUIManager.ShowWord("" + LocalizationManager.Instance.GATData.Get("Suona.cs_0") + "");
            return;
        }

        StartCoroutine(m_net.SendNotice(m_tmpdes, SendSuonaRes));
    }

    private void SendSuonaRes(GameResponseBase obj)
    {
        // The reply object is not read, so the cost is applied for any callback.
        PlayerCost cost = new PlayerCost() { Ingot = 100 };


        PlayerData.Cost(cost);

        GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
        gameUIManager.ShowWord("世界に発信しました。");

        Close();
    }

    public void BrtClickClose()
    {
        Close();
    }

    void Update()
    {
        // Bg shows only while Des is empty.
        if (Des.text != string.Empty)
        {
            if(Bg.activeSelf)
            {
                Bg.SetActive(false);
            }
        }
        else
        {
            Bg.SetActive(true);
        }

        // Newlines do not count toward the limit. The count shows 41 minus the length while the
        // input is selected and 40 minus it otherwise, so 5 characters give 36 or 35.
        string realstr = Des.text.Replace("\n", string.Empty);
        if (Input.selected)
        {
            Count.text = "" + LocalizationManager.Instance.GATData.Get("Suona.cs_3") + "" + "[ff0000]" + (41-realstr.Length) + "[-]" + LocalizationManager.Instance.GATData.Get("Suona.cs_4") + "";
        }
        else
        {
            Count.text = "" + LocalizationManager.Instance.GATData.Get("Suona.cs_5") + "" + "[ff0000]" + (40-realstr.Length) + "[-]" + LocalizationManager.Instance.GATData.Get("Suona.cs_6") + "";
        }
    }
}
