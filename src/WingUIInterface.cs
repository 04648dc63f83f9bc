/*
 * Material-recipe counterpart of WingUIControl. Show fills the slot from a WingMatItem, using its
 * description as the name and the prop config's icon, or shows the empty frame and clears Info on
 * null.
 */
using UnityEngine;

public class WingUIInterface : MonoBehaviour
{
	public UISprite EmptyFrame;

	public UILabel WingNameText;

	public UISprite SelectFrame;

	public UISprite WingIcon;

	public UISprite WingFrame;

	public WingMatItem Info;

	public UIButtonMessage WingBtn;

	public GameObject Content;

	public bool IsEmpty;

	public int DataIndex;

	public void Show(WingMatItem info)
	{
		if (info != null)
		{
			Info = info;
			ShowInfo(info);
		}
		else
		{
			ShowEmpty();
		}
	}

	public void ShowInfo(WingMatItem wing)
	{
		IsEmpty = false;
		EmptyFrame.gameObject.SetActive(false);
		Content.SetActive(true);
		WingNameText.text = wing.WingMatdes;
		PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(wing.ID);
		// With no matching prop config, the previous icon stays.
		if (config != null)
		{
			WingIcon.spriteName = config.Icon;
		}
	}

	public void Select(bool isselect = true)
	{
		SelectFrame.gameObject.SetActive(isselect);
	}

	private void ShowEmpty()
	{
		IsEmpty = true;
		Content.SetActive(false);
		EmptyFrame.gameObject.SetActive(true);
		Info = null;
	}
}
