using UnityEngine;

/// <summary>
/// The preview of a stage before fighting it: its name and backdrop. Any click closes it.
/// </summary>
public class BattleYulan : PopUIPanel
{
    public UILabel Lab_name;
    public UITexture Tex_bg;

    public void Show(string name)
    {
        Lab_name.text = name;
        if (Tex_bg != null)
        {
            Tex_bg.mainTexture = Resources.Load("Texture/" + name) as Texture;
        }
    }

    public void OnCloseClick()
    {
        Close();
    }
}
