/*
 * Message dialog that tracks Showing and turns the tip mask off while a button callback is bound.
 */
using System;
using UnityEngine;

/// <summary>
/// 确认界面
/// </summary>
public class ConfirmPanel : ConfirmPanelBase
{

    public UILabel Label;

    public bool Showing
    {
        get;
        private set;
    }

    public void Show(string msg, Action onYes = null, Action onNo = null)
    {
        Showing = true;

        BindBtns(onYes, onNo);

        if (Label != null)
        {
            Label.text = msg;
            // Turns literal "\n" sequences in the text into line breaks.
            Label.text = Label.text.Replace("\\n", "\n");
        }

        if (onYes != null || onNo != null)
        {
            // The mask is turned off only when at least one callback is given; OnClose and
            // OnDestroy turn it back on.
            UIManager.TipMask.SetEnable(false);
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        UIManager.TipMask.SetEnable(true);
        Showing = false;
    }

    internal override void OnDestroy()
    {
        Showing = false;
        if (UIManager != null && UIManager.TipMask != null)
            UIManager.TipMask.SetEnable(true);

    }
}
