using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Describes one screen: the prefab name (loaded through Loader as EmResType.UI), the layer it
/// shows on and the panel class. SUIManager.ShowUI loads and instantiates it under the UI root
/// the first time; a container that still holds a live instance shows that one again.
/// </summary>
public class SUIContainer
{
    private GameObject m_go;
    private SUIPanel m_panel;

    public SUIContainer(string name, int layer = 100, Type type = null)
    {
        Name = name;
        Layer = layer;
        Type = type ?? typeof(SUIPanel);
    }

    public string Name { get; private set; }

    public int Layer { get; private set; }

    public Type Type { get; private set; }

    public GameObject Instance
    {
        get { return m_go; }
    }

    public SUIPanel Panel
    {
        get { return m_panel; }
    }

    /// <summary>
    /// The component T on the screen's object; null before the screen has been shown.
    /// </summary>
    public T GetPanel<T>() where T : Component
    {
        if (m_go == null)
        {
            return null;
        }
        return m_go.GetComponent<T>();
    }

    protected virtual SUIPanel FindPanel(GameObject go)
    {
        Component c = go.GetComponent(Type);
        if (c == null)
        {
            c = go.AddComponent(Type);
        }
        return c as SUIPanel;
    }

    internal bool Alive
    {
        get { return m_go != null && m_panel != null && !m_panel.Closed; }
    }

    internal IEnumerator Load(MonoBehaviour runner, Transform parent)
    {
        if (Alive)
        {
            yield break;
        }
        m_go = null;
        m_panel = null;

        var loader = new Loader(Name, EmResType.UI, 9999f, ConfigManager.ResKey, false);
        yield return runner.StartCoroutine(loader.Load());
        var prefab = loader.GetContent<GameObject>();
        if (prefab == null)
        {
            Debug.LogError("UI not found: " + Name);
            yield break;
        }

        var go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        go.name = Name;
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(0f, 0f, -Layer);
        m_go = go;
        m_panel = FindPanel(go);
        if (m_panel == null)
        {
            Debug.LogError("UI " + Name + " has no " + Type.Name);
        }
    }
}

/// <summary>
/// A container whose panel class is T; GetPanel() returns the T on the screen.
/// </summary>
public class SUIContainer<T> : SUIContainer where T : SUIPanel
{
    public SUIContainer(string name, int layer = 100) : base(name, layer, typeof(T))
    {
    }

    public T GetPanel()
    {
        return GetPanel<T>();
    }

    protected override SUIPanel FindPanel(GameObject go)
    {
        // The prefab's panel, a T first: it may hold another class than the container names (ShowGetHeroPiece
        // holds a GetHeroPiece, shown through a HeroPiecePanel container). A blank placeholder gets a wired T.
        SUIPanel panel = go.GetComponents<SUIPanel>().OrderBy(p => p is T ? 0 : 1).FirstOrDefault() ?? go.GetComponent<T>();
        if (panel == null)
        {
            panel = go.AddComponent<T>();
        }
        return panel;
    }
}
