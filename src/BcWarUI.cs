/*
 * Confirmation dialog that binds the yes/no callbacks through the base class, then sets its label
 * from the inputs. One Show builds a refresh-cost message from a string count or shows custom
 * text, ShowData picks a message by type code, and the int Show builds a shop-refresh message.
 * Network lazily fetches and caches the NetworkManager.
 */
using System;
using UnityEngine;
using SerData;
using GameData;

public class BcWarUI : ConfirmPanelBase
{
    public UILabel Label;
    NetworkManager m_net;
    public int num { get; set; }

    public NetworkManager Network
    {
        get
        {
            if (m_net == null)
            {
                m_net = AppRoot.GetInstance<NetworkManager>();
            }
            return m_net;
        }
    }
    

    /// <summary>
    /// 每日刷新商店
    /// </summary>
    /// <param name="count"></param>
    /// <param name="onYes"></param>
    /// <param name="onNo"></param>
    public void Show(string count,  Action onYes = null ,  Action onNo = null,string Des = "")
    {
        BindBtns(onYes, onNo);
        // With Des empty, count must parse as an int or int.Parse throws. The price is
        // count*10+20, e.g. count 3 gives 50, and num keeps the parsed count. A non-empty Des is
        // shown as is.
        if (Des == string.Empty)
        {
            num = int.Parse(count);
            string price = (( int.Parse(count) * 10 ) + 20).ToString();
            Label.text = "宿駅の貨物更新には" + price + "個の元宝が必要です。更新しますか（今日の更新回数" + count + "/10回）";
        }
        else
        {
            Label.text = Des;
        }
    }
    public void ShowData(Action onYes = null, Action onNo = null, string type = null,string num = null)
    {
        BindBtns(onYes, onNo);
        // Codes "0" to "6" choose the message, and num is inserted only for codes 0, 1, 3 and 6.
        // Any other code, including null, leaves the label unchanged.
        switch (type)
        {
            case "1":
                Label.text = "" + LocalizationManager.Instance.GATData.Get("BcWarUI.cs_4") +""+num+"" + LocalizationManager.Instance.GATData.Get("BcWarUI.cs_5") +"" +  LocalizationManager.Instance.GATData.Get("BcWarUI.cs_0") +  LocalizationManager.Instance.GATData.Get("BcWarUI.cs_6");
                break;
            case "0":
                Label.text = "" + num + "元宝を使用して挑戦冷却時間をクリアしますか？";
                break;
            case "2":
                Label.text = "攻撃冷却中です。冷却時間をクリアするには１０元宝が必要です、よろしいでしょうか？";
                break;
            case "3":
                Label.text = "" + LocalizationManager.Instance.GATData.Get("BcWarUI.cs_14") + "、" +  LocalizationManager.Instance.GATData.Get("BcWarUI.cs_15") +  "" + num + "" +  LocalizationManager.Instance.GATData.Get("BcWarUI.cs_16") +"" + LocalizationManager.Instance.GATData.Get("BcWarUI.cs_3") + LocalizationManager.Instance.GATData.Get("BcWarUI.cs_17");
                break;
            case "4":
                Label.text = "" + LocalizationManager.Instance.GATData.Get("BcWarUI.cs_18") + "2" + LocalizationManager.Instance.GATData.Get("BcWarUI.cs_19") + "" + LocalizationManager.Instance.GATData.Get("BcWarUI.cs_4") +  LocalizationManager.Instance.GATData.Get("BcWarUI.cs_20") +  "?";
                break;
            case "5":
                Label.text = "相手を交換するには５元宝が必要です。よろしいでしょうか？";
                break;
            case "6":
                Label.text = "" + num + "元宝を使用して挑戦回数を１回増やしますか？";
                break;
               
        }
    }

    /// <summary>
    /// RedBattle更新商店
    /// </summary>
    /// <param name="num"></param>
    /// <param name="onYes"></param>
    /// <param name="onNo"></param>
    public void Show(int num, Action onYes = null, Action onNo = null)
    {
        BindBtns(onYes, onNo);
        // The price grows by 10 per refresh already used, e.g. num 2 gives 30, and it is shown
        // with num out of 10.
        string num1 = ( 10 + num * 10 ).ToString();
        Label.text = "ショップの品物を更新するには" + num1 + "元宝が必要です。更新しますか？(今日の更新回数" + num + "/10回)";
    }
}
