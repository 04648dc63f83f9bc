/*
 * Confirmation showing a description and a cost label, with a localized default description and
 * "X20" as the default cost.
 */
using System;
using UnityEngine;

/// <summary>
/// 显示介绍和元宝信息的面板
/// </summary>
public class ConfirmTaskPanel : ConfirmPanelBase {
    public UILabel Lab_des;
    public UILabel Lab_yuanbao;

    public void Show(Action onYes = null, Action onNo = null, string des = "", string yuanbao = "X20") {
        if (des == string.Empty) {
            des = "" + LocalizationManager.Instance.GATData.Get("ConfirmTaskPanel.cs_0") + "";
        }

        BindBtns(onYes, onNo);
        Lab_des.text = des;
        // Literal "\n" sequences become line breaks.
        Lab_des.text = Lab_des.text.Replace("\\n", "\n");
        Lab_yuanbao.text = yuanbao;
    }
}
