/*
 * Warns the player that a resource has run out and offers to buy more. Show picks the message by
 * type, and the buy button opens the matching purchase screen and then closes this panel.
 */
using UnityEngine;

public class BuyFoodPanel : SUIMaskPanel
{
    public UILabel Lab_des;

    int mType = 0;//0代表体力，1代表元宝 --暂时替换
    public void OnCloseBtnClick()
    {
        Close();
    }

    public void Show(int type = 0)
    {
        // mType is kept so that OnBuyBtnClicks later opens the screen that matches the message
        // shown. Any type other than 0 or 1 sets no new text, and the buy button then only closes
        // the panel.
        mType = type;
        if (mType == 0)
        {
            Lab_des.text = "体力が足りません。\n購入に行きますか？";
			
        }
        else if (mType == 1)
        {
			Lab_des.text =LocalizationManager.Instance.GATData.Get("BuyFoodPanel.cs_2")+"\n" + LocalizationManager.Instance.GATData.Get("BuyFoodPanel.cs_3");
        }
		// Turns literal backslash-n sequences that localized strings may carry into real line
		// breaks.
		Lab_des.text = Lab_des.text.Replace("\\n", "\n");
    }

    public void OnBuyBtnClicks()
    {
        if (mType == 0)
        {
            GameUIManager.Show(EmMainUIBtnFuncType.BuyEngryUI);
        }
        else if (mType == 1)
        {
            GameUIManager.Show(EmMainUIBtnFuncType.VipUi);
        }
        Close();
    }
}
