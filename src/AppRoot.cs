using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the managers that live on the boot object. The first scene holds a GameObject named
/// "AppRoot" that keeps the managers (GameManager, GameUIManager, NetworkManager, ...) as its
/// components or on its children; it survives level loads. Each lookup is cached per type until
/// the found component is destroyed.
/// </summary>
public static class AppRoot
{
    public const string RootName = "AppRoot";

    private static GameObject s_root;
    private static readonly Dictionary<Type, Component> s_cache = new Dictionary<Type, Component>();

    /// <summary>
    /// Returns null while no boot object exists or none of its objects carries a T.
    /// </summary>
    public static T GetInstance<T>() where T : Component
    {
        if (s_root == null)
        {
            s_cache.Clear();
            s_root = GameObject.Find("/" + RootName);
            if (s_root == null)
            {
                return null;
            }
        }

        Component cached;
        if (s_cache.TryGetValue(typeof(T), out cached) && cached != null)
        {
            return (T)cached;
        }

        T found = s_root.GetComponent<T>();
        if (found == null)
        {
            found = s_root.GetComponentInChildren<T>(true);
        }
        if (found != null)
        {
            s_cache[typeof(T)] = found;
        }
        return found;
    }
}
