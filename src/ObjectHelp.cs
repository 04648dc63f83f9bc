using UnityEngine;

/// <summary>
/// Child lookups, layer setting and the rows of a list, the lookups also usable as extension methods on GameObject
/// and Transform.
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
    /// A row of a list: a clone of prefab (a blank object where the prefab is missing art) named name, shown under
    /// grid at scale one; with a method, a click on it calls that method on target.
    /// </summary>
    public static GameObject AddRow(UIGrid grid, GameObject prefab, string name, GameObject target = null, string method = null)
    {
        GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
        go.name = name;
        go.transform.parent = grid.transform;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        if (method != null)
        {
            var msg = go.GetComponent<UIButtonMessage>();
            if (msg == null) msg = go.AddComponent<UIButtonMessage>();
            msg.target = target;
            msg.functionName = method;
        }
        return go;
    }

    /// <summary>
    /// Removes every row of grid.
    /// </summary>
    public static void ClearRows(UIGrid grid)
    {
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(grid.transform.GetChild(i).gameObject);
        }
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
