/*
 * Shows one reward slot with a count text plus an icon and frame chosen by prop id.
 */
using UnityEngine;


public class OperatorItem : MonoBehaviour
{
    public UISprite Spr_icon;
    public UISprite Spr_frame;
    public UILabel Lab_count;
   
    public void Show(string propId,string count)
    {
        Lab_count.text = count;
        // The three fixed ids, and ids without a PropConfigItem, are used directly as the sprite
        // name with frame1.
        if(propId == "5500003"||propId == "5500002"||propId == "5500001")
        {
            Spr_icon.spriteName = propId;
            Spr_frame.spriteName = "frame1";
        }else
        {
        PropConfigItem pc = ConfigManager.GetConfig<PropConfigItem>(propId);
        if (pc == null)
        {
            Spr_icon.spriteName = propId;
            Spr_frame.spriteName = "frame1";
        }
        else
        {
            Spr_icon.spriteName = pc.Icon;
            // Props whose ID starts with 4200 or 49990 get the framepis frame, and others get a
            // frame named after their Grade. An ID that does not start with 4200 needs at least
            // five characters for the second test.
            if (pc.ID.Substring(0, 4) == "4200" || pc.ID.Substring(0, 5) == "49990")
            {
                Spr_frame.spriteName = "framepis";
            }
            else
            {
                Spr_frame.spriteName = "frame" + pc.Grade;
            }
        }
        }
        
        
       
    }
}
