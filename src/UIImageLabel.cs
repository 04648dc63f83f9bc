using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A number drawn with image digits: one sprite per character, named SpritePrefix plus the
/// character (with prefix "num_", "12" shows num_1 and num_2), laid out from the left with
/// Spacing between them. A UILabel on the same object, if there is one, gets the text too.
/// </summary>
public class UIImageLabel : MonoBehaviour
{
    public string SpritePrefix = string.Empty;
    public float Spacing = 20f;

    [SerializeField]
    private string m_text = string.Empty;
    private readonly List<UISprite> m_digits = new List<UISprite>();

    public string Text
    {
        get { return m_text; }
        set
        {
            m_text = value ?? string.Empty;
            Refresh();
        }
    }

    private void Refresh()
    {
        var label = GetComponent<UILabel>();
        if (label != null)
        {
            label.text = m_text;
        }
        for (int i = 0; i < m_text.Length; i++)
        {
            if (i >= m_digits.Count)
            {
                var go = new GameObject("digit" + i);
                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                m_digits.Add(go.AddComponent<UISprite>());
            }
            var sp = m_digits[i];
            sp.gameObject.SetActive(true);
            sp.spriteName = SpritePrefix + m_text[i];
            sp.transform.localPosition = new Vector3(i * Spacing, 0f, 0f);
        }
        for (int i = m_text.Length; i < m_digits.Count; i++)
        {
            m_digits[i].gameObject.SetActive(false);
        }
    }
}
