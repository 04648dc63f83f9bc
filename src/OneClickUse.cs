using UnityEngine;

/// <summary>
/// The count chooser of an item tip (use or sell several at once). It counts from 1 up to the
/// number held; Add and Minus step it, and the confirm button hands the count to the tip that
/// opened it (PropViewPanel or EquipViewPanel, through YjTrue).
/// </summary>
public class OneClickUse : MonoBehaviour
{
    public UILabel Lab_title;
    public UILabel Lab_count;
    public UILabel Lab_max;
    public UISlider Slider;

    private string m_cfgId;
    private int m_bIndex;
    private int m_count = 1;
    private int m_max = 1;

    public int Count
    {
        get { return m_count; }
    }

    public void Show(string cfgId, int bIndex, string title)
    {
        m_cfgId = cfgId;
        m_bIndex = bIndex;
        m_max = Mathf.Max(1, PlayerData.GetCountByCfgID(cfgId));
        m_count = 1;
        if (Lab_title != null)
        {
            Lab_title.text = title;
        }
        Refresh();
    }

    /// <summary>
    /// Steps the count by delta, kept between 1 and the number held.
    /// </summary>
    public void OnPress(int delta)
    {
        m_count = Mathf.Clamp(m_count + delta, 1, m_max);
        Refresh();
    }

    public void OnMaxClick()
    {
        m_count = m_max;
        Refresh();
    }

    public void OnConfirmClick()
    {
        var target = FindOwner();
        if (target != null)
        {
            target.SendMessage("YjTrue", m_count, SendMessageOptions.DontRequireReceiver);
        }
        gameObject.SetActive(false);
    }

    public void OnCancelClick()
    {
        gameObject.SetActive(false);
    }

    private GameObject FindOwner()
    {
        Component owner = GetComponentInParent<PropViewPanel>();
        if (owner == null)
        {
            owner = GetComponentInParent<EquipViewPanel>();
        }
        return owner != null ? owner.gameObject : null;
    }

    private void Refresh()
    {
        if (Lab_count != null)
        {
            Lab_count.text = m_count.ToString();
        }
        if (Lab_max != null)
        {
            Lab_max.text = m_max.ToString();
        }
        if (Slider != null)
        {
            Slider.sliderValue = m_max > 1 ? (m_count - 1) / (float)(m_max - 1) : 1f;
        }
    }
}
