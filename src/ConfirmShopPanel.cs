/*
 * Shop purchase confirmation filled from a dictionary with optional keys; a missing key leaves its
 * widget unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConfirmShopPanel : ConfirmPanelBase
{
    public UISprite Spicon;             //图片
    public UILabel Lbname;              //名称显示
    public UILabel Lbmoney;             //货币显示
    public UILabel Lab2;                //"购买花费"
    public UISprite Spr_yuanbao;        //元宝显示

    //传入物品的名称，价格和icon
    public void Show(Dictionary<string, string> dic, Action onYes = null, Action onNo = null)
    {

        BindBtns(onYes, onNo);

        if (dic.ContainsKey("Spicon"))
        {
            Spicon.spriteName = dic["Spicon"];
        }

        if (dic.ContainsKey("Lbname"))
        {
            Lbname.text = dic["Lbname"];
        }

        if (dic.ContainsKey("Lbmoney"))
        {
            Lbmoney.text = dic["Lbmoney"];
        }

        // Any value under "isLeagueShop" switches the caption to localized text and hides the
        // currency sprite.
        if (dic.ContainsKey("isLeagueShop"))
        {
            Lab2.text = "" + LocalizationManager.Instance.GATData.Get("ConfirmShopPanel.cs_0") + ":";
            Spr_yuanbao.enabled = false;
        }
    }
}
