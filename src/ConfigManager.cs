/*
 * Loads every config table listed in CfgMapper.Maps and serves typed lookups to the rest of the
 * game. LoadCfgs is a coroutine that must finish before lookups succeed. For each table it keeps
 * the raw ConfigData, builds a GameConfigData index from its items, and records an MD5 of that
 * index serialized to JSON. Static GetConfig and GetConfigs find the instance through AppRoot
 * once, cache it, and resolve the table from the CfgTypeAttribute on the requested type. CheckSafe
 * recomputes one table's MD5 and quits the application if it differs from the value recorded at
 * load.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using JetBrains.Annotations;

using LinKingLib.Common;
using LinKingLib.ScriptCommon.Datas;

using LitJson;

using UnityEngine;

public class ConfigManager : MonoBehaviour
{
    /// <summary>
    /// Public mutable weights per attribute, filled by the static constructor.
    /// </summary>
    public static Dictionary<EmAttribute,float> Factor;

    /// <summary>
    /// The town model of a lord with no grade skin: the male lord's model (ModelData 4999000).
    /// </summary>
    public const string TownDefaultPlayerModel = "4999000";

    readonly Dictionary<EmCfgType, ConfigData> m_cfglist = new Dictionary<EmCfgType, ConfigData>();

    // 游戏内部使用的数据
    readonly Dictionary<EmCfgType, GameConfigData> m_gamecfglst = new Dictionary<EmCfgType, GameConfigData>();


    /// <summary>
    /// The MD5 of each table's JSON taken at load time, which CheckSafe compares against.
    /// </summary>
    readonly Dictionary<EmCfgType, string> m_md5List = new Dictionary<EmCfgType, string>();


    static ConfigManager()
    {
        var dict = new Dictionary<EmAttribute, float>();
        dict.Add(EmAttribute.AtrAtk, 3f);
        dict.Add(EmAttribute.AtrDef, 3f);
        dict.Add(EmAttribute.AtrHP, 0.5f);
        //暴击、命中、闪避 p=2
        dict.Add(EmAttribute.AtrHit, 2f);
        dict.Add(EmAttribute.AtrCrit, 2f);
        dict.Add(EmAttribute.AtrDge, 2f);
        Factor = dict;
    }
    
    internal void Start()
    {
    }

    public static string ResKey
    {
        get { return "RESOURCE_KEY_PLACEHOLDER"; }
    }

    public IEnumerator LoadCfgs()
    {
        // Clearing first lets LoadCfgs run again without Dictionary.Add throwing on keys already
        // present.
        ClearCfgs();
        foreach (var item in CfgMapper.Maps)
        {
            var fname = item.Key.ToString();
            var loader = new Loader(fname, EmResType.Config, 9999f, ResKey, false);
            yield return StartCoroutine(loader.Load());

            var so = loader.GetContent<ConfigData>();
            if (so != null)
            {
                m_cfglist.Add(item.Key, so);

                GameConfigData gameData = new GameConfigData();
                gameData.Init(so.GetItems());
                m_gamecfglst.Add(item.Key, gameData);

                string data = JsonMapper.ToJson(gameData);
                string md5Code = MD5Help.CalMd5(data);
                m_md5List.Add(item.Key, md5Code);
            }
            else
            {
                // A table that fails to load is only logged and not added. GetConfig then returns
                // null for its type.
                Debug.Log("Res:" + fname + " is error");
            }
        }
    }

    public T GetItems<T>() where T : ConfigData
    {
        // Only the first CfgTypeAttribute counts. A type without one yields null.
        var attrs = (CfgTypeAttribute[])typeof(T).GetCustomAttributes(typeof(CfgTypeAttribute), false);
        if (attrs.Length > 0)
        {
            var cfgType = attrs[0].CfgType;
            return m_cfglist[cfgType] as T;
        }
        return null;
    }

    public void CheckSafe(EmCfgType type)
    {

        GameConfigData gameData = m_gamecfglst[type];

        string data = JsonMapper.ToJson(gameData);
        string md5Code = MD5Help.CalMd5(data);

        if (!m_md5List[type].Equals(md5Code))
        {
            Application.Quit();
        }

    }
    private T GetItem<T>(string cfgid) where T : LinKingLib.ScriptCommon.Datas.ConfigItem, new()
    {
        T item = null;
        var attrs = (CfgTypeAttribute[])typeof(T).GetCustomAttributes(typeof(CfgTypeAttribute), false);
        if (attrs.Length > 0)
        {
            var cfgType = attrs[0].CfgType;
            if (m_gamecfglst.ContainsKey(cfgType))
            {
                var gamecfg = m_gamecfglst[cfgType];
                if (gamecfg != null)
                {
                    item = gamecfg.Get<T>(cfgid);
                    // The ids "0" and empty are treated as no id and return null without a
                    // warning.
                    if (item == null && cfgid != "0" && !string.IsNullOrEmpty(cfgid))
                        Debug.LogWarning(string.Format("<color=red>type:{0},id:{1} is not exsit</color>",
                            typeof(T).Name, cfgid));
                }
                else if (cfgid != "0" && !string.IsNullOrEmpty(cfgid))
                    Debug.LogWarning(string.Format("<color=red>type:{0} is not ConfigItem</color>", typeof(T).Name));
            }
            else if (cfgid != "0" && !string.IsNullOrEmpty(cfgid))
                Debug.LogWarning(string.Format("<color=red>type:{0} no in cfglist</color>", typeof(T).Name));
        }
        return item;
    }

    /// <summary>
    /// Resolved lazily from AppRoot by the static lookups and reused afterwards.
    /// </summary>
    static ConfigManager s_ins;

    [CanBeNull]
    public static T GetConfig<T>(string cfgid) where T : LinKingLib.ScriptCommon.Datas.ConfigItem, new()
    {
        if (s_ins == null)
        {
            s_ins = AppRoot.GetInstance<ConfigManager>();
        }
        if (s_ins != null)
        {
            return s_ins.GetItem<T>(cfgid);
        }
        return null;
    }
    [CanBeNull]
    public static T GetConfig<T>(int cfgid) where T : LinKingLib.ScriptCommon.Datas.ConfigItem, new()
    {
        // Converts the int to the same string key that the string overload uses.
        var cfgidStr = cfgid.ToString();
        return GetConfig<T>(cfgidStr);
    }
    public static T GetConfigs<T>() where T : LinKingLib.ScriptCommon.Datas.ConfigData
    {
        if (s_ins == null)
        {
            s_ins = AppRoot.GetInstance<ConfigManager>();
        }
        if (s_ins != null)
        {
            return s_ins.GetItems<T>();
        }
        return null;
    }

    internal void OnDestroy()
    {
        m_cfglist.Clear();
        StopAllCoroutines();
    }

    private void ClearCfgs()
    {
        m_cfglist.Clear();
        m_gamecfglst.Clear();
        m_md5List.Clear();
    }
}
