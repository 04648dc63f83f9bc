using UnityEngine;

/// <summary>
/// The game's words, read from the word tables under Resources/Config: Localization_GAT (screen
/// texts keyed "File.cs_n"), Localization_Atr (attribute names by EmAttribute), Localization_Error
/// (server errors by ErrorMsg), Localization_Common, Localization_Show and Localization_Login
/// (sign-in errors). A table loads on first use; a missing table or key gives the key back.
/// </summary>
public class LocalizationManager : MonoBehaviour
{
    private const string c_path = "Config/Localization_";

    private static LocalizationManager s_ins;

    private LocalizationConfig m_atr;
    private LocalizationConfig m_error;
    private LocalizationConfig m_gat;
    private LocalizationConfig m_common;
    private LocalizationConfig m_show;
    private LocalizationConfig m_login;

    /// <summary>
    /// The one on the boot object; without a boot object, one of its own that survives level loads.
    /// </summary>
    public static LocalizationManager Instance
    {
        get
        {
            if (s_ins == null)
            {
                s_ins = AppRoot.GetInstance<LocalizationManager>();
                if (s_ins == null)
                {
                    var go = new GameObject("LocalizationManager");
                    DontDestroyOnLoad(go);
                    s_ins = go.AddComponent<LocalizationManager>();
                }
            }
            return s_ins;
        }
    }

    public LocalizationConfig AtrData
    {
        get { return Load(ref m_atr, "Atr"); }
    }

    public LocalizationConfig ErrorData
    {
        get { return Load(ref m_error, "Error"); }
    }

    public LocalizationConfig GATData
    {
        get { return Load(ref m_gat, "GAT"); }
    }

    public static string GetCommonWord(string key)
    {
        var ins = Instance;
        return ins.Load(ref ins.m_common, "Common").Get(key);
    }

    public static string GetShowWord(string key)
    {
        var ins = Instance;
        return ins.Load(ref ins.m_show, "Show").Get(key);
    }

    public static string GetTencentLoginErrror(string key)
    {
        var ins = Instance;
        return ins.Load(ref ins.m_login, "Login").Get(key);
    }

    private LocalizationConfig Load(ref LocalizationConfig cfg, string name)
    {
        if (cfg == null)
        {
            cfg = Resources.Load(c_path + name) as LocalizationConfig;
            if (cfg == null)
            {
                Debug.LogWarning("Localization_" + name + " is missing");
                cfg = ScriptableObject.CreateInstance<LocalizationConfig>();
            }
        }
        return cfg;
    }
}
