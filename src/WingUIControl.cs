/*
 * Drives one wing slot. Show either fills the slot from a WingItem or, on null, switches to the
 * empty frame and drops Info. The wear sign and owner label follow Wearing, and SetWear reworks
 * them relative to one given hero.
 */
using UnityEngine;

public class WingUIControl : MonoBehaviour
{
	public UISprite WingSign;

	public UILabel BelongingText;

	public UILabel WingNameText;

	public UISprite EmptyFrame;

	public UISprite SelectFrame;

	public UISprite WingIcon;

	public UISprite WingFrame;

	public WingItem Info;

	public UIButtonMessage WingBtn;

	public GameObject Content;

	public bool IsEmpty;

	public int DataIndex;

	public void Show(WingItem info)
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

	public void ShowInfo(WingItem wing)
	{
		IsEmpty = false;
		EmptyFrame.gameObject.SetActive(false);
		Content.SetActive(true);
		WingNameText.text = wing.WingName;
		WingSign.gameObject.SetActive(true);
		BelongingText.text = string.Empty;
		// A positive Wearing is a hero id, and PlayerData supplies that hero's name.
		if (wing.Wearing > 0)
		{
			WingSign.spriteName = "swing1_35";
			BelongingText.text = PlayerData.GetRedHero(wing.Wearing).ModelData.Name;
		}
		else
		{
			WingSign.gameObject.SetActive(false);
		}
		PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(wing.ID);
		// With no prop config for the id, the previous icon stays.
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

	/// <summary>
	/// Does nothing for an empty slot; a wing worn by heroid itself gets its own sprite and no
	/// owner label.
	/// </summary>
	public void SetWear(int heroid)
	{
		if (Info != null)
		{
			if (Info.Wearing == heroid)
			{
				WingSign.spriteName = "swing1_17";
				BelongingText.text = string.Empty;
			}
			else if (Info.Wearing > 0)
			{
				WingSign.spriteName = "swing1_35";
				BelongingText.text = PlayerData.GetRedHero(Info.Wearing).ModelData.Name;
			}
			else
			{
				WingSign.gameObject.SetActive(false);
			}
		}
	}
}
