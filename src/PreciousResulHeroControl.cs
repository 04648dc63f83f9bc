using UnityEngine;

/// <summary>
/// One hero entry in the income result grid.
/// </summary>
public class PreciousResulHeroControl : MonoBehaviour
{
    public UISprite Icon;
    public UISprite Frame;
    public UILabel Lv;

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    /// <param name="icon"></param>
    public void Show(int id, int level, int icon)
    {
        // Icon takes the id and Frame takes "frame" plus icon.
        Icon.spriteName = id.ToString();
        Frame.spriteName = "frame" + icon;
        Lv.text = level.ToString();
    }
}
