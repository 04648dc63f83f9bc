using UnityEngine;

/// <summary>
/// Child lookups and layer setting, also usable as extension methods on GameObject and Transform.
/// </summary>
public static class ObjectHelp
{
    /// <summary>
    /// The child at the path under parent, or else the first descendant with that name.
    /// </summary>
    public static Transform GetChildByName(this Transform parent, string name)
    {
        if (parent == null)
        {
            return null;
        }
        Transform t = parent.Find(name);
        if (t != null)
        {
            return t;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            t = GetChildByName(parent.GetChild(i), name);
            if (t != null)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// The T on the child found by GetChildByName; null when there is no such child.
    /// </summary>
    public static T GetChildComponent<T>(this Component parent, string name) where T : Component
    {
        if (parent == null)
        {
            return null;
        }
        Transform t = GetChildByName(parent.transform, name);
        return t == null ? null : t.GetComponent<T>();
    }

    public static T GetChildComponent<T>(this GameObject parent, string name) where T : Component
    {
        return parent == null ? null : GetChildComponent<T>(parent.transform, name);
    }

    /// <summary>
    /// Sets the layer on the object and all its descendants.
    /// </summary>
    public static void SetLayer(this GameObject go, int layer)
    {
        if (go == null)
        {
            return;
        }
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            SetLayer(t.GetChild(i).gameObject, layer);
        }
    }

    public static void SetLayer(this GameObject go, string layer)
    {
        SetLayer(go, LayerMask.NameToLayer(layer));
    }

    public static void SetLayer(this Component c, int layer)
    {
        if (c != null)
        {
            SetLayer(c.gameObject, layer);
        }
    }

    public static void SetLayer(this Component c, string layer)
    {
        if (c != null)
        {
            SetLayer(c.gameObject, layer);
        }
    }
}
