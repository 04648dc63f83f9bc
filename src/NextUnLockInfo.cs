using UnityEngine;

/// <summary>
/// Tells what opens at the next unlock level of the town: the level, the function's name, icon
/// and description (UnlockSystemConfig row of that level).
/// </summary>
public class NextUnLockInfo : SUIMaskPanel
{
    public UILabel Lab_lv;
    public UILabel Lab_name;
    public UILabel Lab_des;
    public UISprite Spr_icon;

    public void Show(int lv)
    {
        var cfg = ConfigManager.GetConfig<UnlockSystemConfigItem>(lv.ToString());
        Lab_lv.text = lv.ToString();
        if (cfg == null)
        {
            Lab_name.text = string.Empty;
            Lab_des.text = string.Empty;
            return;
        }
        Lab_name.text = cfg.Name;
        Lab_des.text = (cfg.Des ?? string.Empty).Replace("\\n", "\n");
        if (Spr_icon != null)
        {
            Spr_icon.spriteName = cfg.SprName;
        }
    }

    public void OnCloseClick()
    {
        Close();
    }
}
