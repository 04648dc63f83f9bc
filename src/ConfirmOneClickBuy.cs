/*
 * Purchase confirmation filled from a dictionary with optional keys; a missing key leaves its
 * widget unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConfirmOneClickBuy : ConfirmPanelBase {
    public UILabel Lab_name_num;
    public UILabel Lab_cost;
    public UILabel Lab_jiage_gx;
    public UISprite Spr_icon;
    public UISprite Spr_yb_gx;

    //传入物品的名称，数量，花费和icon
    public void Show(Dictionary<string, string> dic, Action onYes = null, Action onNo = null) {

        BindBtns(onYes, onNo);

        if (dic.ContainsKey("Lab_name_num")) {
            Lab_name_num.text = dic["Lab_name_num"];
        }
        if (dic.ContainsKey("Lab_cost")) {
            Lab_cost.text = dic["Lab_cost"];
        }
        if (dic.ContainsKey("Spr_icon")) {
            Spr_icon.spriteName = dic["Spr_icon"];
        }

        // The tag "league" hides the currency sprite and replaces the price caption with localized
        // text and a colon.
        if (dic.ContainsKey("tag")) {
            if (dic["tag"] == "league") {
                Spr_yb_gx.enabled = false;
                Lab_jiage_gx.text = "" + LocalizationManager.Instance.GATData.Get("ConfirmOneClickBuy.cs_0") + ":";
            }
        }
    }
}
