/*
 * Adds BindBtns, which turns Action callbacks into target-and-method-name pairs for SendMessage,
 * plus a nullable Result.
 */
using System;
using UnityEngine;

/// <summary>
///带两个按钮的面板视图
/// </summary>
public class ConfirmPanelBase : CommonPopPanelBase
{
    /// <summary>
    /// Stays null until a bound button is clicked; true for confirm, false for cancel.
    /// </summary>
    public bool? Result
    {
        get;
        private set;
    }

    protected void BindBtns(Action onYes,Action onNo)
    {
        //绑定按钮
        if (onYes != null)
        {
            // If the delegate's target is not a MonoBehaviour, such as for a static method, Yestar
            // is null and the confirm button only closes the panel.
            Yestar = onYes.Target as MonoBehaviour;
            Yesfunc = onYes.Method.Name;
            BtnConfirm.SetActive(true);
        }
        else
        {
            BtnConfirm.SetActive(false);
        }

        if (onNo != null)
        {
            Notar = onNo.Target as MonoBehaviour;
            Nofunc = onNo.Method.Name;
            BtnCancel.SetActive(true);
        }
        else
        {
            BtnCancel.SetActive(false);
        }

        if (BtnGrid != null)
        {
            BtnGrid.Reposition();
        }

        if(BtnClose !=null)
        {
            // The close button shows only when neither callback is given.
            BtnClose.SetActive(onYes == null && onNo == null);
        }
    }

    protected override void MsgSend(bool yesOrNo)
    {
        if (yesOrNo) {
            // SendMessage calls the method by name on the target's GameObject.
            Yestar.SendMessage(Yesfunc);
            Result = true;
        } else {
            Notar.SendMessage(Nofunc);
            Result = false;
        }
    }
}
