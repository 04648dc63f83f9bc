/*
 * Result panel listing up to eight pieces from a pool mapping sprite keys to counts, highest count
 * first. Show picks the header sprite from type, rebuilds the pool in that order, then fills the
 * image, name and new-marker slots from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PicesCheckOut : SUIMaskPanel
{
    public List<GameObject> Img;

    public List<UILabel> Name;

    public List<GameObject> NewIcon;

    public UISprite Type;

    private List<int> m_poolValue = new List<int>();

    private List<string> m_poolKey = new List<string>();

    private Dictionary<string, int> m_pool = new Dictionary<string, int>();

    public void Show(int type,Dictionary<string,int> pool)
    {
        int count = 0;

        // Types 1 to 4 pick a header sprite; any other type leaves the previous one.
        switch (type)
        {
            case 1:
                Type.spriteName = "Pice08";
                break;
            case 2:
                Type.spriteName = "Pice09";
                break;
            case 3:
                Type.spriteName = "Pice10";
                break;
            case 4:
                Type.spriteName = "Pice11";
                break;
        }

        m_poolValue.Clear();
        m_poolKey.Clear();
        m_pool.Clear();

        foreach (var value in pool)
        {
            m_poolValue.Add(value.Value);
            
        }

        // Sorts the counts from highest to lowest.
        m_poolValue.Sort(new Comparison<int>((x,y) => {

            return x > y ? -1 : (x < y ? 1 : 0);
            
        }));

        // For each sorted count, adds the first key with that count not yet taken, so equal counts
        // go to different keys. Example: {a:3, b:1, c:3} sorts to 3, 3, 1 and adds a, then c, then
        // b.
        for (int i = 0; i < m_poolValue.Count; i++)
        {
            foreach (var value in pool)
            {
                if (m_poolValue[i] == value.Value)
                {
                    if (!m_pool.ContainsKey(value.Key))
                    {
                        m_pool.Add(value.Key, m_poolValue[i]);
                        break;
                    }
                }
            }
        }

        foreach (var value in m_pool)
        {
            // count runs 0 to 7, so at most eight entries show and Img, NewIcon and Name need a
            // slot for each shown entry.
            if (count <= 7)
            {
                Img[count].GetComponent<UISprite>().spriteName = value.Key;
                // Only a count of exactly 1 shows the new marker.
                if (value.Value == 1)
                {
                    NewIcon[count].gameObject.SetActive(true);
                }
                else
                {
                    NewIcon[count].gameObject.SetActive(false);
                }
                // The display name comes from the model config keyed by the same sprite key.
                ModelConfigItem item = ConfigManager.GetConfig<ModelConfigItem>(value.Key);
                Name[count].text = item.Name;

                count++;
            }
            else
            {
                break;
            }
        }
        
    }

}
