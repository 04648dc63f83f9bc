/*
 * A page counter widget. Two buttons step a 1-based page between 1 and the maximum, and a label
 * shows "page/max". An optional callback receives the new page after each step. Awake wires each
 * button's click to OnPageUp or OnPageDown on this object by function name, so those method names
 * must stay as they are. Setting Page or PageMax directly only refreshes the label and never fires
 * the callback.
 */
using UnityEngine;

public class UIPageWarcraftControl : MonoBehaviour {
    private int m_page = 1;
    private int m_max = 1;
    public UIButtonMessage UpBtn;
    public UIButtonMessage DownBtn;
    public UILabel PageLabel;

    public delegate void HandleUIPageWarcraftControlNotify(int page);
    public HandleUIPageWarcraftControlNotify mHandleUIPageWarcraftControlNotify;

    public int Page {
        get {
            return m_page;
        }
        set {
            // Out-of-range values are dropped without notice; with a max of 3, setting 0 or 4
            // leaves the page unchanged.
            if (value < 1 || value > m_max) {
                return;
            }
            if (m_page == value) {
                return;
            }
            m_page = value;
            UpdatePageLabel();
        }
    }

    public int PageMax {
        get {
            return m_max;
        }
        set {
            // Lowering the max does not clamp the current page, so page 3 followed by a max of 2
            // shows "3/2".
            if (m_max == value) {
                return;
            }
            m_max = value;
            UpdatePageLabel();
        }
    }

    void UpdatePageLabel() {
        PageLabel.text = m_page + "/" + m_max;
    }

    internal void Awake() {
        InitButton(UpBtn, "OnPageUp");
        InitButton(DownBtn, "OnPageDown");
        UpdatePageLabel();
    }

    void InitButton(UIButtonMessage btn, string func) {
        btn.trigger = UIButtonMessage.Trigger.OnClick;
        btn.functionName = func;
        btn.target = gameObject;
    }

    internal void OnPageUp(GameObject sender) {
        // "Up" moves toward page 1. This guard keeps the callback from firing when no move
        // happens; the Page setter alone would just ignore page 0.
        if (Page <= 1) {
            return;
        }
        Page--;
        if (mHandleUIPageWarcraftControlNotify != null) {
            mHandleUIPageWarcraftControlNotify(Page);
        }
    }

    internal void OnPageDown(GameObject sender) {
        if (Page >= PageMax) {
            return;
        }
        Page++;
        if (mHandleUIPageWarcraftControlNotify != null) {
            mHandleUIPageWarcraftControlNotify(Page);
        }
    }
}
