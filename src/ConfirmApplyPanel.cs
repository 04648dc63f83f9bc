/*
 * Builds a list of application rows from a member dictionary keyed by string, and clears the list
 * when the panel is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

using DataKeys = DataKey.DataKeyHallConstants;

public class ConfirmApplyPanel : MonoBehaviour
{
    public GameObject Prefab_apply;            //插入的预制体

    public UIGrid m_applyGrid;            //插入的大格子

    /// <summary>
    /// 构建申请列表
    /// </summary>
    /// <param name="result"></param>
    public void Show(Dictionary<string, MemberInfos> result = null, GameObject tar_gb = null)
    {
        // A null dictionary adds nothing.
        if(result != null)
        {
            Debug.Log(result.Count);
            foreach (var applyJson in result)
            {
                GameObject go = Instantiate(Prefab_apply) as GameObject;
                go.transform.parent = m_applyGrid.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(0, 0, -1);
                m_applyGrid.Reposition();

                ApplyControll ac = go.GetComponent<ApplyControll>();
                ac.Show(applyJson.Key, applyJson.Value);
                // Each row's two Ufe entries target the grid's parent, and their UIButtonMessage
                // components send to tar_gb.
                ac.Ufe[0].target = m_applyGrid.transform.parent.gameObject;
                ac.Ufe[1].target = m_applyGrid.transform.parent.gameObject;
                ac.Ufe[0].GetComponent<UIButtonMessage>().target = tar_gb.gameObject;
                ac.Ufe[1].GetComponent<UIButtonMessage>().target = tar_gb.gameObject;

            }
        }       
    }

    void OnDisable()
    {
        Debug.Log(112233);
        int child_count = m_applyGrid.transform.childCount;
        // Destroys rows from the last child back, so the next Show starts from an empty grid.
        for (int child = child_count - 1; child >= 0; child--)
        {
            Destroy(m_applyGrid.transform.GetChild(child).gameObject);
        }
    }
}
