using UnityEngine;

/// <summary>
/// Covers the screen while a battle loads or leaves. The type picks the picture: "win", "lose"
/// or any other name of a mask sprite; shown bare it is the plain loading cover.
/// </summary>
public class BattleMaskUIPanel : PopUIPanel
{
    public UISprite Spr_mask;
    public float ShowTime = 1.5f;

    public void Show(string type)
    {
        if (Spr_mask != null)
        {
            Spr_mask.spriteName = "battlemask_" + type;
        }
        CancelInvoke("Close");
        Invoke("Close", ShowTime);
    }
}
