/*
 * Shows the main UI again when this popup closes, before the base close runs.
 */
using UnityEngine;

public class MoneyTreePanel : PopUIPanel
{
    internal override void Awake()
    {
        base.Awake();
    }


    protected override void OnClose()
    {
        ShowMainUI();
        base.OnClose();
    }
}
