using UnityEngine;

/// <summary>
/// Sits on a unit button of the battle panels and holds the unit it stands for. A disabled
/// button is greyed and takes no touches.
/// </summary>
public class UIHeroData : MonoBehaviour
{
    public GameData.HeroData Data;

    public bool Enable { get; private set; } = true;

    public void SetEnable(bool tf)
    {
        Enable = tf;
        var col = GetComponent<Collider>();
        if (col != null)
        {
            col.enabled = tf;
        }
        foreach (var sprite in GetComponentsInChildren<UISprite>())
        {
            sprite.Greyed = !tf;
        }
    }
}
