/*
 * Layers two child sprites, F and M, by checkbox state: checked puts M above F (depth 4 over 3),
 * and unchecked reverses it. Start must run before Check.
 */
using UnityEngine;

public class RoleSexChoose : MonoBehaviour
{
    private UISprite m_f;
    private UISprite m_m;
    private UICheckbox m_box;
    internal void Start()
    {
        m_f = transform.FindChild("F").GetComponent<UISprite>();
        m_m = transform.FindChild("M").GetComponent<UISprite>();
        m_box = GetComponent<UICheckbox>();
    }

    internal void Check()
    {
        if (m_box.isChecked)
        {
            m_f.depth = 3;
            m_m.depth = 4;
        }
        else
        {
            m_f.depth = 4;
            m_m.depth = 3;
        }
    }
}
