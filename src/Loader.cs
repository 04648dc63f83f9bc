/*
 * Loads a named resource either from Resources or from a DES-encrypted asset bundle file, and
 * returns the result through GetContent. A caller builds a Loader, runs Load as a coroutine and
 * reads the content once it finishes; IsDone is set on every exit path. Loaded bundles go into a
 * static cache keyed by resource type and name, which all loaders share until ClearCache. The
 * parameterless constructor serves a separate path-list mode driven by AddProgress and Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 资源LoadeR 加载完成通过  Content 返回加载的对象
/// </summary>
public class Loader
{
    private readonly bool m_local;
    private readonly string m_key;
    private readonly string m_fname;
    private readonly EmResType m_resType;
    private readonly float m_timeout;
    private AssetBundle m_content;
    private UnityEngine.Object m_ui;

    public bool IsDone
    {
        get;
        private set;
    }
    /// <summary>
    /// A loader for a batch of paths (AddProgress), loaded from Resources by Start, which then
    /// raises OnFinished.
    /// </summary>
    public Loader()
    {
        m_local = true;
    }

    private readonly List<string> m_progress = new List<string>();
    public event Action OnFinished;

    public void AddProgress(PATH type, string path)
    {
        m_progress.Add(path);
    }

    /// <summary>
    /// Loads each added path from Resources in order, so m_ui ends up holding the object from the
    /// last path, then raises OnFinished synchronously.
    /// </summary>
    public void Start()
    {
        foreach (string path in m_progress)
        {
            m_ui = Resources.Load(path);
        }
        IsDone = true;
        if (OnFinished != null)
        {
            OnFinished();
        }
    }

    public Loader(string fname, EmResType resType, float timeout = 9999f, string key = "", bool islocal = false)
    {
        m_fname = fname;
        m_resType = resType;
        m_timeout = timeout;
        m_key = key;
        m_local = islocal;
    }

    private static readonly ResCache s_cache = new ResCache();
    public static void ClearCache()
    {
        s_cache.Clear();
    }

    public class ResCache
    {
        /// <summary>
        /// The outer key is the resource type and the inner key the file name. A Config entry may
        /// hold null while its bundle is still being created.
        /// </summary>
        private readonly Dictionary<EmResType, Dictionary<string, AssetBundle>> m_lst = new Dictionary<EmResType, Dictionary<string, AssetBundle>>();

        public void AddToCache(EmResType type, string name, AssetBundle obj)
        {
            if (!m_lst.ContainsKey(type))
            {
                m_lst.Add(type, new Dictionary<string, AssetBundle>());
            }

            Dictionary<string, AssetBundle> dit1 = m_lst[type];
            if (!dit1.ContainsKey(name))
            {
                dit1.Add(name, obj);
            }
            else
            {
                // A repeated add replaces the earlier value, which is how a Config placeholder
                // receives its loaded bundle.
                dit1[name] = obj;
            }
        }

        public AssetBundle GetFromCache(EmResType type, string name)
        {
            if (!m_lst.ContainsKey(type))
            {
                return null;
            }
            Dictionary<string, AssetBundle> dit1 = m_lst[type];
            if (!dit1.ContainsKey(name))
            {
                return null;
            }
            return dit1[name];
        }

        public void Clear()
        {
            foreach (KeyValuePair<EmResType, Dictionary<string, AssetBundle>> kv in m_lst)
            {
                // Config entries are not unloaded, so a null placeholder is never unloaded; every
                // other entry holds a bundle that was added only after a successful load.
                if (kv.Key == EmResType.Config)
                {
                    continue;
                }
                foreach (KeyValuePair<string, AssetBundle> vv in kv.Value)
                {
                    // Unload(true) also destroys objects already loaded from the bundle, so
                    // content handed out earlier becomes invalid.
                    vv.Value.Unload(true);
                }
            }
            Resources.UnloadUnusedAssets();
            m_lst.Clear();
            GC.Collect();
        }

        public bool HaveKey(EmResType resType, string fname)
        {
            if (!m_lst.ContainsKey(resType))
            {
                return false;
            }
            Dictionary<string, AssetBundle> dit1 = m_lst[resType];
            return dit1.ContainsKey(fname);
        }

        public void DelFromCache(EmResType resType, string fname)
        {
            if (!m_lst.ContainsKey(resType))
            {
                return;
            }
            Dictionary<string, AssetBundle> dit1 = m_lst[resType];
            if (!dit1.ContainsKey(fname))
            {
                return;
            }
            dit1.Remove(fname);
        }
    }

    public T GetContent<T>() where T : UnityEngine.Object
    {
        return this.GetContent() as T;
    }

    public UnityEngine.Object GetContent()
    {
        if (m_content != null)
        {
            // Prefers the bundle's main asset and falls back to an asset named like the file;
            // without a bundle it returns what Resources loaded, which may be null after a failed
            // or timed-out load.
            UnityEngine.Object obj = m_content.mainAsset;
            if(obj != null)
                return obj;

            return m_content.LoadAsset(m_fname);
        }
        return this.m_ui;
    }

    #region 加载接口
    /// <summary>
    /// 从Assetbundle加载需要首先从服务器下载对应的资源，这个需要进入游戏前先执行下载操作
    ///目前也支持resource直接加载预制体，需要resource目录同样的内部结构，如果本地开发不想使用assetbundle则无需处理
    /// 否则，需要把预制体打包成assetbundle包
    /// </summary>
    public IEnumerator Load()
    {
        if(m_local)
        {
            this.LoadFromLocal();
            this.IsDone = true;
            yield break;
        }
        // Accumulated frame time, compared against m_timeout only while a bundle is being created.
        float t = 0;
        if (!s_cache.HaveKey(m_resType, m_fname))//从本地asset bundle 加载
        {
            // Looks for the file in the download location first, then the streaming location, and
            // falls back to Resources when neither exists.
            string p = IOHelp.GetDownloadResPath(m_fname, this.m_resType.ToString());
            if (!File.Exists(p))
            {
                p = IOHelp.GetStreamResPath(m_fname, this.m_resType.ToString());
                if (!File.Exists(p))//降级
                {
                    this.LoadFromLocal();
                    this.IsDone = true;
                    yield break;
                }
            }
            if (File.Exists(p))
            {
                if(this.m_resType == EmResType.Config)
                {
                    // Marks the name as in progress with a null entry, so another loader asking
                    // for the same Config name takes the polling branch instead of loading it
                    // again.
                    s_cache.AddToCache(this.m_resType, m_fname, null);
                }
                byte[] buff = File.ReadAllBytes(p);
                // The file is decrypted with m_key before Unity reads it, so the key must match
                // the one the file was encrypted with.
                byte[] bts = LinKingLib.Common.Cryptography.DESDecrypt(buff, m_key);
                AssetBundleCreateRequest abr = AssetBundle.CreateFromMemory(bts);

                while (!abr.isDone)
                {
                    t += Time.deltaTime;
                    // Each frame adds Time.deltaTime; with a timeout of 5 and 0.02 s frames, the
                    // wait stops after about 250 frames and m_content stays null.
                    if (t > m_timeout)
                    {
                        break;
                    }
                    yield return 1;
                }
                if (t <= m_timeout && abr.assetBundle != null)
                {
                    m_content = abr.assetBundle;
                    s_cache.AddToCache(m_resType, m_fname, m_content);
                }
                else if (this.m_resType == EmResType.Config)
                {
                    // Removing the placeholder on failure lets polling loaders stop waiting and
                    // receive null.
                    s_cache.DelFromCache(m_resType, m_fname);
                }
            }
        }
        else
        {
            // Polls every frame, with no timeout, until a non-null bundle is cached under this
            // name or the name leaves the cache.
            while (true)
            {
                m_content = s_cache.GetFromCache(m_resType, m_fname);
                if (m_content != null || !s_cache.HaveKey(m_resType, m_fname))
                {
                    break;
                }
                t += Time.deltaTime;
                yield return 1;
            }
        }
        this.IsDone = true;
    }

    private void LoadFromLocal()
    {
        string path = IOHelp.GetResPathFromResource(this.m_fname, this.m_resType);
        m_ui = Resources.Load(path);
    }

    #endregion
}
