/*
 * Shows damage effects on a building as its health drops. Each frame it computes the node's Hp
 * fraction and lets each BuildState turn its effect on when the fraction is at or below
 * TriggerPercent, and off when above. Each state remembers its last setting, so SetActive is
 * called only when that changes.
 */
using UnityEngine;

using System.Collections.Generic;
[RequireComponent(typeof(BattleNode))]
public class BattleBuildingState : MonoBehaviour
{
    BattleNode m_node;

    public List<BuildState> EftState;

    void Awake()
    {
        m_node = GetComponent<BattleNode>();

    }


    void Update()
    {
        if (m_node == null || m_node.CurData == null)
        {
            return;
        }
        // Both values are truncated before dividing: Hp 37.9 of 100 gives 0.37.
        float percent = (int)m_node.Hp / (float)(int)m_node.HpMax;
        foreach (BuildState item in EftState)
        {
            item.Jungle(percent);
        }
    }
    [System.Serializable]
    public class BuildState
    {
        public float TriggerPercent;
        public GameObject Eft;
        /// <summary>
        /// This flag starts false, so an effect left active in the scene is not turned off until it
        /// has been enabled once.
        /// </summary>
        bool m_state;
        /// <summary>
        /// With TriggerPercent 0.5, a fraction of 0.5 enables the effect and 0.51 disables it.
        /// </summary>
        public void Jungle(float percent)
        {
            if (percent <= TriggerPercent)
            {
                Enable();
            }
            else
            {
                Disable();
            }
        }

        private void Disable()
        {
            if (m_state == false) {
                return;
            }
            m_state = false;
            Eft.SetActive(false);
        }

        private void Enable()
        {
            if (m_state == true) {
                return;
            }
            m_state = true;
            Eft.SetActive(true);
        }
    }
}
