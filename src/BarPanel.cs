using UnityEngine;

/// <summary>
/// The tavern: where heroes are found. It leads to hiring heroes, to the lottery and to the
/// heroes that can be made from pieces, and tells how many heroes the player has.
/// </summary>
public class BarPanel : PopUIPanel
{
    public UILabel Lab_heroCount;

    protected override void OnStart()
    {
        base.OnStart();
        var heros = PlayerData.GetAllRedHeros();
        Lab_heroCount.text = (heros != null ? heros.Count : 0).ToString();
    }

    public void OnZhaomuClick()
    {
        Close();
        GameUIManager.Show(EmMainUIBtnFuncType.ZalrolixUI);
    }

    public void OnLotteryClick()
    {
        Close();
        GameUIManager.Show(EmMainUIBtnFuncType.Lottery);
    }

    public void OnPieceClick()
    {
        Close();
        GameUIManager.Show(EmMainUIBtnFuncType.HeroPieceUi);
    }

    public void OnCloseClick()
    {
        Close();
        ShowMainUI();
    }
}
