/*
 * Abstract base for two-button popups. Subclasses record a target and a method name for each
 * button and implement MsgSend. Each click calls MsgSend only when that button's target is set,
 * and always closes the panel.
 */
using UnityEngine;

/// <summary>
///带两个按钮的面板视图
/// </summary>
public abstract class CommonPopPanelBase : SUIMaskPanel {
    public GameObject BtnClose;

    public UIGrid BtnGrid;

    public GameObject BtnConfirm;

    public GameObject BtnCancel;

    protected MonoBehaviour Yestar;

    protected MonoBehaviour Notar;

    protected string Yesfunc = null;

    protected string Nofunc = null;

    protected abstract void MsgSend(bool yesOrNo);

    //点击确认按钮
    internal void OnConfirmBtnClick(GameObject sender) {
        if (Yestar != null) {
            MsgSend(true);
        }
        Close();
    }

    //点击取消按钮
    internal void OnCancelBtnClick(GameObject sender) {
        if (Notar != null) {
            MsgSend(false);
        }
        Close();
    }
}
