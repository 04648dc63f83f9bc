using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every screen that SUIManager shows. The manager calls OnUIShow with the show
/// arguments each time the panel is shown; on the first show it then runs OnStart and the
/// OnWaitStart coroutine. Close runs OnClose, whose base takes the panel out of its manager and
/// destroys it.
/// </summary>
public class SUIPanel : MonoBehaviour
{
    private bool m_started;
    private bool m_closed;

    /// <summary>
    /// The manager that showed this panel; null for a panel placed in a level by hand.
    /// </summary>
    public SUIManager Manager { get; private set; }

    /// <summary>
    /// The layer the panel was shown on (100 screens, 300 tips and dialogs).
    /// </summary>
    public int Layer { get; private set; }

    /// <summary>
    /// Arguments of the latest show.
    /// </summary>
    protected object[] Args { get; private set; }

    public bool Closed
    {
        get { return m_closed; }
    }

    /// <summary>
    /// The game's UI manager, through which panels open other screens.
    /// </summary>
    protected GameUIManager Gui
    {
        get { return AppRoot.GetInstance<GameUIManager>(); }
    }

    internal virtual void Awake()
    {
        m_closed = false;
    }

    internal void Show(SUIManager manager, int layer, object[] args)
    {
        Manager = manager;
        Layer = layer;
        Args = args ?? new object[0];
        m_closed = false;
        gameObject.SetActive(true);
        OnUIShow(Args);
        if (!m_started)
        {
            m_started = true;
            OnStart();
            StartCoroutine(OnWaitStart());
        }
    }

    /// <summary>
    /// Called on every show with the arguments given to ShowUI.
    /// </summary>
    public virtual void OnUIShow(params object[] args)
    {
        Args = args;
    }

    /// <summary>
    /// Called once, on the first show, right after OnUIShow.
    /// </summary>
    protected virtual void OnStart()
    {
    }

    /// <summary>
    /// Runs once as a coroutine after OnStart; panels wait here for data they need.
    /// </summary>
    protected virtual IEnumerator OnWaitStart()
    {
        yield break;
    }

    public void Close()
    {
        if (m_closed)
        {
            return;
        }
        OnClose();
    }

    /// <summary>
    /// The base removes the panel from its manager and destroys its object.
    /// </summary>
    protected virtual void OnClose()
    {
        m_closed = true;
        if (Manager != null)
        {
            Manager.Remove(this);
        }
        Destroy(gameObject);
    }

    internal virtual void OnDestroy()
    {
        m_closed = true;
        if (Manager != null)
        {
            Manager.Remove(this);
        }
    }
}
