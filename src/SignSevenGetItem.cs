/*
 * Fills the popup that shows what was just claimed, with one icon and one name label. Currency
 * rewards take priority: when the currency dictionary has entries, only the first positive one in
 * the order 5500003, 5500002, 5500001 is shown, and the item dictionary is ignored. Otherwise the
 * first entry of the item dictionary is shown with its config name and a grade-based frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class SignSevenGetItem : MonoBehaviour
{
	public UISprite Icon;
	public UISprite Frame;
	public UILabel Name;
	public void Show(Dictionary<string, int> items, Dictionary<string, int> ziyuan)
	{
		// A claim that gives both currency and an item therefore displays only the currency.
		if (ziyuan.Count > 0)
		{
			if (ziyuan.ContainsKey("5500003") && ziyuan["5500003"] > 0)
			{
				this.Icon.spriteName = "5500003";
				this.Name.text = string.Empty +LocalizationManager.Instance.GATData.Get("SignSevenGetItem.cs_0") +" x" + ziyuan["5500003"].ToString();
				return;
			}
			if (ziyuan.ContainsKey("5500002") && ziyuan["5500002"] > 0)
			{
				this.Icon.spriteName = "5500002";
				this.Name.text =string.Empty +LocalizationManager.Instance.GATData.Get("SignSevenGetItem.cs_1") +" x" + ziyuan["5500002"].ToString();
				return;
			}
			if (ziyuan.ContainsKey("5500001") && ziyuan["5500001"] > 0)
			{
				this.Icon.spriteName = "5500001";
				this.Name.text =string.Empty +LocalizationManager.Instance.GATData.Get("SignSevenGetItem.cs_2") +" x" + ziyuan["5500001"].ToString();
				return;
			}
		}
		else
		{
			// Only the first enumerated item is read; Frame is changed only in this branch and
			// keeps its previous sprite for currency rewards.
			using (Dictionary<string, int>.Enumerator enumerator = items.GetEnumerator())
			{
				if (enumerator.MoveNext())
				{
					KeyValuePair<string, int> current = enumerator.Current;
					this.Icon.spriteName = current.Key;
					PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(current.Key);
					this.Name.text = config.Name + " x" + current.Value;
					// Item ids starting with "4200" use the "framepis" frame; any other id uses
					// "frame" followed by its config grade.
					if (config.ID.Substring(0, 4) == "4200")
					{
						this.Frame.spriteName = "framepis";
                    }else
                    {
                        this.Frame.spriteName = "frame" + config.Grade;
                    }
				}
			}
		}
	}
}
