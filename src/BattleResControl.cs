/*
 * Shows one battle resource as a fill bar and a number. SetMax sets the divisor. Each SetValue
 * stores the value, sets the fill to value divided by max, updates the label, and pulses the icon
 * when the shown text changes.
 */
using UnityEngine;
using System.Collections;
using GameData;

public class BattleResControl : MonoBehaviour
{

    public int CurRes { get; private set; }
    public UILabel Label;
    public UISprite Sprite;
    public UISprite Resicon;
    private int m_maxRes;
    private string m_resA = string.Empty;
    private Vector3 m_oriscale;

    internal void Start()
    {

    }

    public void SetMax(int max)
    {
        m_maxRes = max;
    }

    /// <summary>
    /// Records the icon's starting scale, which ButtonMotion uses to scale the icon up and back.
    /// </summary>
    internal void Awake()
    {
        if (Resicon != null)
        {
            m_oriscale = Resicon.transform.localScale;
        }
    }

    /// <summary>
    /// Scales the icon to 1.3 times its original size over 0.05 s, then back to the original size.
    /// </summary>
    private IEnumerator ButtonMotion()
    {
        if (Resicon != null)
        {
            var scale = m_oriscale;
            TweenScale.Begin(Resicon.gameObject, 0.05f, scale * 1.3f);
            yield return new WaitForSeconds(0.05f);
            TweenScale.Begin(Resicon.gameObject, 0.05f, m_oriscale);
        }
    }

    public void SetValue(int value)
    {
        CurRes = value;
        // With no maximum set, only CurRes changes, which keeps the fill division from dividing by
        // zero.
        if (m_maxRes == 0)
        {
            return;
        }
        var per = (float)value / (float)m_maxRes;
        Sprite.fillAmount = per;
        Label.text = value.ToString();
        if (m_resA != Label.text)
        {
            // A coroutine cannot start on an inactive object, so the pulse is skipped there, but
            // the new text is still recorded.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(ButtonMotion());
            }
            m_resA = Label.text;
        }
    }
}
