/*
 * Holds a confirmation popup. ShowUI fills the labels and stores the yes and no callbacks without
 * activating the object, so the caller must show it. Each button hides the popup and then calls
 * its stored callback, if any, with the button's GameObject. OnDestroy clears both callbacks.
 */
using UnityEngine;

/// <summary>
/// WarcraftUpgradeConfirm.
/// </summary>
public class WarcraftUpgradeConfirm : MonoBehaviour
{
	public delegate void WarcraftUpgradeBtnCallBack(GameObject sender);

	public WarcraftUpgradeBtnCallBack mWarcraftUpgradeConfirmCallBack;
	public WarcraftUpgradeBtnCallBack mWarcraftUpgradeCloseCallBack;

	public UILabel LblCurrentItem;
	public UILabel LblNextItem;
	public UILabel LblContent;
	public UILabel LblNextItem02;

	void OnConfirmBtnClick(GameObject sender)
	{
		// The popup is hidden even when no callback is set.
		this.gameObject.SetActive(false);
		if (mWarcraftUpgradeConfirmCallBack != null)
		{
			mWarcraftUpgradeConfirmCallBack(sender);
		}
	}

	void OnCloseBtnClick(GameObject sender)
	{
		this.gameObject.SetActive(false);

		if (mWarcraftUpgradeCloseCallBack != null)
		{
			mWarcraftUpgradeCloseCallBack(sender);
		}
	}

	void OnDestroy()
	{
		mWarcraftUpgradeConfirmCallBack = null;
		mWarcraftUpgradeCloseCallBack = null;
	}

	internal void ShowUI(string currentitem, string nextitem, string getexp, WarcraftUpgradeBtnCallBack onYes, WarcraftUpgradeBtnCallBack onNo)
	{
		LblCurrentItem.text = currentitem;
		LblNextItem.text = nextitem;
		// The next-item text is written to two labels.
		LblNextItem02.text = nextitem;
		LblContent.text = getexp;
		mWarcraftUpgradeCloseCallBack = onNo;
		mWarcraftUpgradeConfirmCallBack = onYes;
	}
}
