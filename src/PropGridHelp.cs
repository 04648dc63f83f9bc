using GameData;
using UnityEngine;

/// <summary>
/// Draws one item slot: the PropUIData sprite is the icon, its parent holds the frame sprite
/// "spframe" and a count label. HideGrid is the reverse: a clear icon, the empty frame "bg2" and
/// no count.
/// </summary>
public static class PropGridHelp
{
    /// <summary>
    /// The sprite of an item is its configured Icon, or its id when no icon is set.
    /// </summary>
    public static string GetIconName(PropConfigItem config)
    {
        if (config == null)
        {
            return string.Empty;
        }
        return string.IsNullOrEmpty(config.Icon) ? config.ID : config.Icon;
    }

    public static void ShowIcon(PropUIData grid, IProp prop)
    {
        ShowIcon(grid, prop, prop == null ? 0 : prop.Count, 1);
    }

    public static void ShowIcon(PropUIData grid, IProp prop, int count)
    {
        ShowIcon(grid, prop, count, 1);
    }

    /// <summary>
    /// Shows prop in the slot with count under it; a multiple above 1 is added as "x2" and so on.
    /// </summary>
    public static void ShowIcon(PropUIData grid, IProp prop, int count, int multiple)
    {
        if (grid == null)
        {
            return;
        }
        if (prop == null)
        {
            HideGrid(grid);
            return;
        }
        grid.Prop = prop;
        var cfg = ConfigManager.GetConfig<PropConfigItem>(prop.RealID);
        var icon = cfg != null ? GetIconName(cfg) : prop.RealID;
        Draw(grid, icon, prop.Grade, CountText(count, multiple));
    }

    /// <summary>
    /// A slot for something that is not a bag item (gold, wine, ...): icon id, its name, grade.
    /// With showName the label shows the name, else the count.
    /// </summary>
    public static void ShowIcon(PropUIData grid, string icon, string name, int grade, bool showName, string count, int multiple)
    {
        if (grid == null)
        {
            return;
        }
        Draw(grid, icon, grade, showName ? name : CountText(int.Parse(count), multiple));
    }

    /// <summary>
    /// A slot for a configured item the player may not own yet.
    /// </summary>
    public static void ShowIcon(PropUIData grid, PropConfigItem item, int grade, string count, int multiple)
    {
        if (grid == null || item == null)
        {
            return;
        }
        Draw(grid, GetIconName(item), grade, CountText(int.Parse(count), multiple));
    }

    public static void HideGrid(PropUIData grid)
    {
        if (grid == null)
        {
            return;
        }
        grid.Prop = null;
        var sp = grid.GetComponent<UISprite>();
        if (sp != null)
        {
            sp.color = new Color(1, 1, 1, 0);
        }
        SetFrameAndLabel(grid, "bg2", string.Empty);
    }

    private static string CountText(int count, int multiple)
    {
        var text = count.ToString();
        if (multiple > 1)
        {
            text += " x" + multiple;
        }
        return text;
    }

    private static void Draw(PropUIData grid, string icon, int grade, string label)
    {
        var sp = grid.GetComponent<UISprite>();
        if (sp != null)
        {
            sp.spriteName = icon;
            sp.color = new Color(1, 1, 1, 1);
        }
        SetFrameAndLabel(grid, "frame" + grade, label);
    }

    /// <summary>
    /// The slot is the icon's parent; an icon placed straight under a screen (no slot object)
    /// holds its frame and count itself.
    /// </summary>
    private static void SetFrameAndLabel(PropUIData grid, string frameName, string label)
    {
        var parent = grid.transform.parent;
        if (parent == null || parent.gameObject.GetComponents<SUIPanel>().Length > 0)
        {
            parent = grid.transform;
        }
        var frame = ObjectHelp.GetChildComponent<UISprite>(parent, "spframe");
        if (frame != null)
        {
            frame.spriteName = frameName;
        }
        var lb = parent.GetComponentInChildren<UILabel>();
        if (lb != null)
        {
            lb.text = label;
        }
    }
}
