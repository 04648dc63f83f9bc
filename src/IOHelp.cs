using System.IO;
using UnityEngine;

/// <summary>
/// Where Loader looks for resources. Downloaded packages lie under
/// persistentDataPath/Download/&lt;type&gt;/, packages shipped with the app under
/// persistentDataPath/Stream/&lt;type&gt;/; without either the plain Resources path
/// (&lt;type&gt;/&lt;name&gt;) is used.
/// </summary>
public static class IOHelp
{
    public static string DownloadRoot
    {
        get { return Path.Combine(Application.persistentDataPath, "Download"); }
    }

    public static string StreamRoot
    {
        get { return Path.Combine(Application.persistentDataPath, "Stream"); }
    }

    public static string GetDownloadResPath(string fname, string type)
    {
        return Path.Combine(Path.Combine(DownloadRoot, type), fname);
    }

    public static string GetStreamResPath(string fname, string type)
    {
        return Path.Combine(Path.Combine(StreamRoot, type), fname);
    }

    public static string GetResPathFromResource(string fname, EmResType type)
    {
        return type.ToString() + "/" + fname;
    }

    /// <summary>
    /// Deletes the downloaded packages and drops the loaded ones.
    /// </summary>
    public static void ClearLocal()
    {
        if (Directory.Exists(DownloadRoot))
        {
            Directory.Delete(DownloadRoot, true);
        }
        Loader.ClearCache();
    }
}
