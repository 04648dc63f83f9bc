/*
 * A panel shell that closes itself when CacheData.IsLockGemModel is false, both when shown and on
 * every frame; because InitInfo is empty, showing it runs only the base behaviour.
 */
using Assets.Scripts.Game.Gem.UI.ShowInfoUI;
using UnityEngine;

public class GemSypathizeUI : SUIMaskPanel
{
    public GemSypathizeUI()
    {
    }

    public override void OnUIShow(object[] args)
    {
        if (!CacheData.IsLockGemModel)
        {
            OnClose();
            return;
        }
        InitInfo();
        base.OnUIShow(args);
    }

    private void Update()
    {
        if (!CacheData.IsLockGemModel)
        {
            OnClose();
            return;
        }
    }

    public void InitInfo()
    {
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Close button handler; it goes through OnClose, which here only calls the base close.
    /// </summary>
    public void OnCloseBtnClick(GameObject sender)
    {
        OnClose();
    }
}
