using UnityEngine;

/// <summary>
/// 1-based page counter with up/down buttons. A page step sends OnPageChange(PageChangeEventArg)
/// to Receiver, or up the hierarchy to the panel that holds the control when none is set.
/// </summary>
public class UIPageControl : MonoBehaviour
{
    /// <summary>
    /// 翻页事件参数
    /// </summary>
    public class PageChangeEventArg
    {
        public PageChangeEventArg(UIPageControl sender, int oldPage, int page)
        {
            Sender = sender;
            OldPage = oldPage;
            Page = page;
        }

        public UIPageControl Sender { get; private set; }

        public int OldPage { get; private set; }

        public int Page { get; private set; }
    }

    public UIButtonMessage UpBtn;
    public UIButtonMessage DownBtn;
    public UILabel PageLabel;
    [HideInInspector]
    public GameObject Receiver;
    public string FunctionName = "OnPageChange";

    private int m_page = 1;
    private int m_max = 1;

    /// <summary>
    /// Setting the page from code only redraws the label; out-of-range values are ignored.
    /// </summary>
    public int Page
    {
        get
        {
            return m_page;
        }
        set
        {
            if (value < 1 || value > m_max || value == m_page)
            {
                return;
            }
            m_page = value;
            UpdatePageLabel();
        }
    }

    /// <summary>
    /// At least 1. A current page beyond the new maximum is pulled back to it.
    /// </summary>
    public int PageMax
    {
        get
        {
            return m_max;
        }
        set
        {
            m_max = Mathf.Max(1, value);
            if (m_page > m_max)
            {
                m_page = m_max;
            }
            UpdatePageLabel();
        }
    }

    internal void Awake()
    {
        UpdatePageLabel();
    }

    /// <summary>
    /// The buttons are wired here rather than in Awake, so buttons assigned after the control is
    /// added are wired too.
    /// </summary>
    internal void Start()
    {
        InitButton(UpBtn, "OnPageUp");
        InitButton(DownBtn, "OnPageDown");
    }

    void InitButton(UIButtonMessage btn, string func)
    {
        if (btn == null)
        {
            return;
        }
        btn.trigger = UIButtonMessage.Trigger.OnClick;
        btn.functionName = func;
        btn.target = gameObject;
    }

    void UpdatePageLabel()
    {
        if (PageLabel != null)
        {
            PageLabel.text = m_page + "/" + m_max;
        }
    }

    internal void OnPageUp(GameObject sender)
    {
        Step(-1);
    }

    internal void OnPageDown(GameObject sender)
    {
        Step(1);
    }

    void Step(int delta)
    {
        int old = m_page;
        Page = m_page + delta;
        if (m_page == old)
        {
            return;
        }
        PageChangeEventArg arg = new PageChangeEventArg(this, old, m_page);
        if (Receiver != null)
        {
            Receiver.SendMessage(FunctionName, arg, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendMessageUpwards(FunctionName, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
