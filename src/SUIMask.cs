using UnityEngine;

/// <summary>
/// The dark mask placed right behind the top masked panel (a tip dialog or an SUIMaskPanel).
/// Clicking it closes that panel unless the panel turned the mask off with SetEnable(false)
/// (a confirmation waiting for its buttons).
/// </summary>
public class SUIMask : MonoBehaviour
{
    private bool m_enable = true;

    public SUIManager Manager { get; set; }

    public bool Enabled
    {
        get { return m_enable; }
    }

    public void SetEnable(bool enable)
    {
        m_enable = enable;
    }

    internal void OnClick()
    {
        if (!m_enable || Manager == null)
        {
            return;
        }
        SUIPanel top = Manager.TopMaskedPanel();
        if (top != null)
        {
            top.Close();
        }
    }
}
