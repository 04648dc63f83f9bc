using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buff effects shown on an arena node, by buff id. The effect is the buff's skill effect
/// (BuffConfigItem.SkillID -> SkillListConfigItem.ResName under Resources "Skill/"); a buff shown
/// again keeps its one effect.
/// </summary>
public class ArenaBuff : MonoBehaviour
{
    private readonly Dictionary<string, GameObject> m_effs = new Dictionary<string, GameObject>();

    public void CreateEffBuff(string buffID)
    {
        if (string.IsNullOrEmpty(buffID) || m_effs.ContainsKey(buffID))
        {
            return;
        }
        BuffConfigItem buff = ConfigManager.GetConfig<BuffConfigItem>(buffID);
        if (buff == null || string.IsNullOrEmpty(buff.SkillID))
        {
            return;
        }
        SkillListConfigItem skill = ConfigManager.GetConfig<SkillListConfigItem>(buff.SkillID);
        if (skill == null)
        {
            return;
        }
        var prefab = Resources.Load("Skill/" + skill.ResName) as GameObject;
        if (prefab == null)
        {
            return;
        }
        var eff = (GameObject)Instantiate(prefab);
        eff.transform.parent = transform;
        eff.transform.localPosition = prefab.transform.position;
        m_effs.Add(buffID, eff);
    }

    public void RemoveEffBuff(string buffID)
    {
        GameObject eff;
        if (buffID != null && m_effs.TryGetValue(buffID, out eff))
        {
            m_effs.Remove(buffID);
            if (eff != null)
            {
                Destroy(eff);
            }
        }
    }

    /// <summary>
    /// Removes every buff effect (the node died).
    /// </summary>
    public void Clear()
    {
        foreach (GameObject eff in m_effs.Values)
        {
            if (eff != null)
            {
                Destroy(eff);
            }
        }
        m_effs.Clear();
    }
}
