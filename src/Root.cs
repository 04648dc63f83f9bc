using UnityEngine;

/// <summary>
/// The UI root (UI/Camera/Panel), under which screens, floating words and UI effects are placed.
/// </summary>
public static class Root
{
    public static Transform transform
    {
        get { return SUIManager.UIRoot; }
    }
}
