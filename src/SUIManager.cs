using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows screens. The UI root is the level's object UI/Camera/Panel (made here when the level has
/// none); a level load takes it down with every screen on it. ShowUI and ShowInsTipDialog load a container's prefab, place it
/// under the UI root on its layer and show its panel; tip dialogs and SUIMaskPanels get the dark
/// TipMask right behind them. A full screen hides the game panels under it.
/// </summary>
public class SUIManager : MonoBehaviour
{
    public const int MainLayer = 100;

    private class Entry
    {
        public SUIPanel Panel;
        public int Layer;
        public bool Masked;
    }

    private static readonly List<Entry> s_shown = new List<Entry>();
    private static Transform s_uiRoot;
    private SUIMask m_tipMask;

    /// <summary>
    /// UI/Camera/Panel: the object every screen is placed under.
    /// </summary>
    public static Transform UIRoot
    {
        get
        {
            if (s_uiRoot == null)
            {
                GameObject panel = GameObject.Find("/UI/Camera/Panel");
                if (panel == null)
                {
                    GameObject ui = GameObject.Find("/UI");
                    if (ui == null)
                    {
                        ui = new GameObject("UI");
                    }
                    Transform cam = ui.transform.Find("Camera");
                    if (cam == null)
                    {
                        cam = new GameObject("Camera").transform;
                        cam.parent = ui.transform;
                        cam.gameObject.AddComponent<Camera>();
                        cam.gameObject.AddComponent<UICamera>();
                    }
                    Transform p = cam.Find("Panel");
                    if (p == null)
                    {
                        p = new GameObject("Panel").transform;
                        p.parent = cam;
                    }
                    panel = p.gameObject;
                }
                s_uiRoot = panel.transform;
            }
            return s_uiRoot;
        }
    }

    /// <summary>
    /// The mask behind tip dialogs; made under the UI root when the first masked panel shows
    /// (null before, and after a level load until the next one).
    /// </summary>
    public SUIMask TipMask
    {
        get { return m_tipMask; }
    }

    private SUIMask MakeTipMask()
    {
        if (m_tipMask == null)
        {
            var go = new GameObject("TipMask");
            go.transform.parent = UIRoot;
            go.transform.localScale = Vector3.one;
            m_tipMask = go.AddComponent<SUIMask>();
            m_tipMask.Manager = this;
        }
        return m_tipMask;
    }

    /// <summary>
    /// True while a pop-up is up; the scene's camera drag waits while the UI has the focus.
    /// </summary>
    public bool Fouced
    {
        get
        {
            foreach (Entry e in Live())
            {
                if (e.Panel is PopUIPanel && e.Panel.gameObject.activeInHierarchy)
                {
                    return true;
                }
            }
            return false;
        }
    }

    internal virtual void OnEnable()
    {
        Application.logMessageReceived -= OnLog;
        Application.logMessageReceived += OnLog;
    }

    internal virtual void OnDisable()
    {
        Application.logMessageReceived -= OnLog;
    }

    /// <summary>
    /// Logged exceptions go to ShowError (the error dialog that sends the player back to login).
    /// </summary>
    public bool ReportExceptions = true;

    private bool m_inLog;

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        // An exception raised while an error is being shown is not shown again.
        if (type != LogType.Exception || !ReportExceptions || m_inLog)
        {
            return;
        }
        m_inLog = true;
        try
        {
            ShowError(condition, type, condition, stackTrace);
        }
        finally
        {
            m_inLog = false;
        }
    }

    /// <summary>
    /// Handles an error or exception message; true when it was handled. The base only logs.
    /// </summary>
    public virtual bool ShowError(string str, LogType type, string realmsg, string trace, string extra = "")
    {
        Debug.Log("ShowError: " + str);
        return false;
    }

    public IEnumerator ShowUI(SUIContainer uic, params object[] args)
    {
        yield return StartCoroutine(Show(uic, args, false));
    }

    /// <summary>
    /// Shows the container as a dialog over the tip mask.
    /// </summary>
    public IEnumerator ShowInsTipDialog(SUIContainer uic, params object[] args)
    {
        yield return StartCoroutine(Show(uic, args, true));
    }

    private IEnumerator Show(SUIContainer uic, object[] args, bool tip)
    {
        yield return StartCoroutine(uic.Load(this, UIRoot));
        SUIPanel panel = uic.Panel;
        if (panel == null)
        {
            yield break;
        }

        Entry entry = Find(panel);
        if (entry == null)
        {
            entry = new Entry();
            entry.Panel = panel;
            s_shown.Add(entry);
        }
        entry.Layer = uic.Layer;
        entry.Masked = tip || panel is SUIMaskPanel;

        var pop = panel as PopUIPanel;
        if (pop != null && (uic.Layer == MainLayer || pop.FullScreen))
        {
            foreach (Entry e in Live())
            {
                if (e.Panel is GamePanel && e.Layer <= uic.Layer)
                {
                    e.Panel.gameObject.SetActive(false);
                }
            }
        }

        panel.Show(this, uic.Layer, args);
        UpdateMask(true);
    }

    /// <summary>
    /// Every live panel shown on the layer, oldest first.
    /// </summary>
    public static SUIPanel[] GetPanelInLayer(int layer)
    {
        var lst = new List<SUIPanel>();
        foreach (Entry e in Live())
        {
            if (e.Layer == layer)
            {
                lst.Add(e.Panel);
            }
        }
        return lst.ToArray();
    }

    internal void Remove(SUIPanel panel)
    {
        Entry e = Find(panel);
        if (e != null)
        {
            s_shown.Remove(e);
        }
        // A panel going away (also in a level unload) never makes the mask, only moves or hides it.
        UpdateMask(false);
    }

    internal SUIPanel TopMaskedPanel()
    {
        Entry top = null;
        foreach (Entry e in Live())
        {
            if (e.Masked && e.Panel.gameObject.activeInHierarchy && (top == null || e.Layer >= top.Layer))
            {
                top = e;
            }
        }
        return top == null ? null : top.Panel;
    }

    /// <summary>
    /// Hides the mask behind the dialogs until the next dialog shows.
    /// </summary>
    public void HideBgMask()
    {
        if (m_tipMask != null)
        {
            m_tipMask.gameObject.SetActive(false);
        }
    }

    private void UpdateMask(bool create)
    {
        SUIPanel top = TopMaskedPanel();
        if (top == null)
        {
            HideBgMask();
            return;
        }
        if (m_tipMask == null && !create)
        {
            return;
        }
        SUIMask mask = MakeTipMask();
        mask.gameObject.SetActive(true);
        Vector3 pos = top.transform.localPosition;
        mask.transform.localPosition = new Vector3(0f, 0f, pos.z + 1f);
    }

    private static Entry Find(SUIPanel panel)
    {
        foreach (Entry e in s_shown)
        {
            if (ReferenceEquals(e.Panel, panel))
            {
                return e;
            }
        }
        return null;
    }

    private static List<Entry> Live()
    {
        s_shown.RemoveAll(e => e.Panel == null || e.Panel.Closed);
        return new List<Entry>(s_shown);
    }
}
