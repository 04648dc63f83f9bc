/*
 * Draws one reward slot. The three currency ids use their own id as the icon with a fixed frame
 * and shorten counts of 10000 or more with the "wan" word. Any other id takes its frame from the
 * prop config grade.
 */
using UnityEngine;

public class LineRewardItem : MonoBehaviour
{
	public UISprite Spr_icon;
	public UISprite Spr_frame;
	public UILabel Lab_count;
	
	
	public void Show(string itemId, int count)
	{
		if (itemId == "5500003" || itemId == "5500002" || itemId == "5500001")
		{
			Spr_icon.spriteName = itemId;
			if(count>=10000)
			{
				Lab_count.text = count/10000f+LocalizationManager.GetShowWord("wan");
			}
			else
			{
				Lab_count.text = count.ToString();
			}
            
			Spr_frame.spriteName = "frame1";
		}
		else
		{
			Spr_icon.spriteName = itemId;
			var tempPop = ConfigManager.GetConfig<PropConfigItem>(itemId);
			Spr_frame.spriteName = "frame" + tempPop.Grade;
			Lab_count.text = count.ToString();
		}
	}
}
