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
        // Frame takes the id and Icon takes "frame" plus icon, as the names stand.
        Frame.spriteName = id.ToString();
        Icon.spriteName = "frame" + icon;
        Lv.text = level.ToString();
    }
}
