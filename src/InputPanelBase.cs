using System;
using UnityEngine;

/// <summary>
/// A dialog with a text input. The confirm button hands Reslut (the typed text) to the bound
/// callback, the cancel button calls the other; either closes the dialog.
/// </summary>
public class InputPanelBase : SUIMaskPanel
{
    private Action<string> m_onYes;
    private Action m_onNo;

    public virtual string Reslut
    {
        get { return string.Empty; }
    }

    public void Bind(Action<string> onYes, Action onNo)
    {
        m_onYes = onYes;
        m_onNo = onNo;
    }

    internal void OnConfirmBtnClick(GameObject sender)
    {
        if (m_onYes != null)
        {
            m_onYes(Reslut);
        }
        Close();
    }

    internal void OnCancelBtnClick(GameObject sender)
    {
        if (m_onNo != null)
        {
            m_onNo();
        }
        Close();
    }
}
