using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A table of words: each entry of Words is a pair [key, text]. Get returns the key itself for a
/// missing key, so an absent word shows its key instead of failing.
/// </summary>
public class LocalizationConfig : ScriptableObject
{
    public List<string[]> Words = new List<string[]>();

    private Dictionary<string, string> m_words;

    public string Get(string key)
    {
        if (key == null)
        {
            return string.Empty;
        }
        if (m_words == null)
        {
            m_words = new Dictionary<string, string>();
            if (Words != null)
            {
                foreach (string[] pair in Words)
                {
                    if (pair != null && pair.Length >= 2 && pair[0] != null)
                    {
                        m_words[pair[0]] = pair[1];
                    }
                }
            }
        }
        string word;
        return m_words.TryGetValue(key, out word) ? word : key;
    }
}
