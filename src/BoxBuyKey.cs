using UnityEngine;

/// <summary>
/// Shown when a box is opened without its key: names the key, and its buy button leads to the shop.
/// </summary>
public class BoxBuyKey : SUIMaskPanel
{
    public UILabel Lab_des;

    public void Show(string itemName)
    {
        Lab_des.text = string.Format(LocalizationManager.Instance.GATData.Get("BoxBuyKey_des"), itemName);
    }

    public void OnClickBuy()
    {
        Close();
        GameUIManager.Show(EmMainUIBtnFuncType.ShopUi);
    }

    public void OnClickClose()
    {
        Close();
    }
}
