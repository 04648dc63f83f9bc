/*
 * Shows the battle-situation panel. Show copies the dictionary's values into m_list, sorts them by
 * ocu_index descending and rebuilds a parallel m_key list holding each value's key. It then
 * instantiates one LegionFightContrl prefab per entry under Grid and passes that prefab its key
 * and value.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 军团战 - 战况信息
/// </summary>
public class LegionFightingInformation : PopUIPanel {

    public GameObject LegionFightContrl;
    public UIGrid Grid;
    private Dictionary<string, Infos> m_infoses = new Dictionary<string, Infos>();
    private List<Infos> m_list = new List<Infos>();
    private List<string> m_key = new List<string>();


    public void Show(Dictionary<string, Infos> infos)
    {
        if (infos != null)
        {
            foreach (var item in infos)
            {
                m_list.Add(item.Value);
            }

            m_list.Sort(delegate(Infos x, Infos y)
                {
                    return x.ocu_index <= y.ocu_index ? x.ocu_index >= y.ocu_index ? 0 : 1 : -1;
                });

            
            // Keys are recovered by searching the dictionary for the matching value with ==,
            // taking the first key found, so m_key[i] lines up with m_list[i]. The search cost
            // grows with the square of the entry count.
            for (int i = 0; i < m_list.Count; i++)
            {
                foreach (var item in infos)
                {
                    if (item.Value == m_list[i])
                    {
                        m_key.Add(item.Key);
                        break;
                    }
                }
            }

            for (int i = 0; i < m_list.Count; i++)
            {
                var go = (GameObject)Instantiate(LegionFightContrl);
                go.transform.parent = Grid.transform;
                var ctr = go.GetComponent<LegipnFightingInformationContrl>();
                ctr.Show(m_key[i], m_list[i]);
                go.transform.localPosition = Vector3.zero;
                Grid.Reposition();
            }
        }
    }
}
