using UnityEngine;

/// <summary>
/// Direct loads from Resources, and batch loaders (Loader.AddProgress + Start).
/// </summary>
public static class ResourceManager
{
    public static T Load<T>(string path) where T : Object
    {
        return Resources.Load(path) as T;
    }

    public static Loader CreateLoader()
    {
        return new Loader();
    }
}
