/*
 * Shows one required material: its icon, its name, and an owned/required count coloured by whether
 * the player holds enough.
 */
using UnityEngine;

public class WingView : MonoBehaviour
{
	public UISprite ImgSprite;

	public UILabel ImgName;

	public UILabel ImgCount;

	public UISprite ImgSpriteHero;

	/// <summary>
	/// Each requirement that is met lowers checkCount by one, so a caller that starts at the
	/// requirement count sees 0 when all are met. An unknown id hides the row and leaves checkCount
	/// unchanged.
	/// </summary>
	public void SetData(int id, int maxCount, ref int checkCount)
	{
		ImgSprite.gameObject.SetActive(true);
		PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(id);
		if (config == null)
		{
			ImgSprite.gameObject.SetActive(false);
			ImgSpriteHero.gameObject.SetActive(false);
			ImgCount.text = string.Empty;
			ImgName.text = string.Empty;
			return;
		}
		ImgSprite.gameObject.SetActive(true);
		ImgSprite.spriteName = config.Icon;
		ImgName.text = config.Name;
		if (config.TypeDes == string.Empty + LocalizationManager.Instance.GATData.Get("WingView.cs_0") + string.Empty)
		{
			ImgSpriteHero.gameObject.SetActive(true);
		}
		else
		{
			ImgSpriteHero.gameObject.SetActive(false);
		}
		int countByCfgID = PlayerData.GetCountByCfgID(id);
		string text;
		// Holding 3 of 5 gives "([E43D06]3[-]/5)"; holding 5 or more of 5 uses the other colour
		// and counts as met.
		if (countByCfgID >= maxCount)
		{
			text = "([69E80D]" + countByCfgID + "[-]/" + maxCount + ")";
			checkCount--;
		}
		else
		{
			text = "([E43D06]" + countByCfgID + "[-]/" + maxCount + ")";
		}
		ImgCount.text = text;
	}

	public void Clear()
	{
		ImgSprite.gameObject.SetActive(false);
		ImgName.text = string.Empty;
		ImgCount.text = string.Empty;
		ImgSpriteHero.gameObject.SetActive(false);
	}
}
