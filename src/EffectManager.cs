using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's effects and buffs. Effects are the SkillList rows' prefabs under
/// Resources/Skill/ (missing art gives blank objects): they are placed on the caster or target,
/// moved for curve shots and removed after their time. BuffAdd puts a buff component on a node.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public const string CamSkillUIName = "cameraskillui";

    private CameraSkillUI m_camSkillUI;
    private readonly List<GameObject> m_effects = new List<GameObject>();

    /// <summary>
    /// The big-skill close-up; made from the UI prefab "cameraskillui" on first use, hidden.
    /// </summary>
    public CameraSkillUI CamSkillUI
    {
        get
        {
            if (m_camSkillUI == null)
            {
                m_camSkillUI = GetComponentInChildren<CameraSkillUI>(true);
            }
            if (m_camSkillUI == null)
            {
                var prefab = Resources.Load(IOHelp.GetResPathFromResource(CamSkillUIName, EmResType.UI)) as GameObject;
                var go = prefab != null ? Instantiate(prefab) as GameObject : new GameObject(CamSkillUIName);
                go.name = CamSkillUIName;
                go.transform.parent = transform;
                m_camSkillUI = go.GetComponent<CameraSkillUI>();
                if (m_camSkillUI == null)
                {
                    m_camSkillUI = go.AddComponent<CameraSkillUI>();
                }
                go.SetActive(false);
            }
            return m_camSkillUI;
        }
    }

    #region buff

    /// <summary>
    /// Puts buff buffId at the skill level on the node and returns its value at that level
    /// (Coefficient1·level² + Coefficient2·level + Coefficient3, a percent for Percentage buffs).
    /// 0 and a missing row add nothing.
    /// </summary>
    public int BuffAdd(int level, int buffId, BattleNode node, bool showEff = true)
    {
        if (buffId <= 0 || node == null)
        {
            return 0;
        }
        BuffConfigItem bci = ConfigManager.GetConfig<BuffConfigItem>(buffId);
        if (bci == null)
        {
            return 0;
        }
        float coefficient = bci.Coefficient1 * level * level + bci.Coefficient2 * level + bci.Coefficient3;
        var buff = (BuffStatus)node.gameObject.AddComponent(GetBuffType(bci));
        buff.Init(bci, node, coefficient, showEff);
        return (int)coefficient;
    }

    /// <summary>
    /// BuffType 0-13 names the kind (EmBuffType); other buffs go by their flags: control,
    /// healing over time, model scale, a buff that adds another, else an attribute change.
    /// </summary>
    private static Type GetBuffType(BuffConfigItem bci)
    {
        switch ((EmBuffType)bci.BuffType)
        {
            case EmBuffType.NoDebuff:
                return typeof(BuffNoDebuff);
            case EmBuffType.SuckBlood:
                return typeof(BuffVampire);
            case EmBuffType.ReduceDmg:
                return typeof(BuffSubDmg);
            case EmBuffType.PlusDmg:
                return typeof(BuffAddDmg);
            case EmBuffType.ReboundDmg:
                return typeof(BuffRebound);
            case EmBuffType.ReduceSkillDmg:
                return typeof(BuffSubSkillDmg);
            case EmBuffType.PlusSkillDmg:
                return typeof(BuffAddSkillDmg);
            case EmBuffType.DodgePro:
                return typeof(BuffDodgePro);
            case EmBuffType.CriPro:
                return typeof(BuffCriPro);
            case EmBuffType.HitPro:
                return typeof(BuffHitPro);
            case EmBuffType.PlusCriDmg:
                return typeof(BuffPlusCriDmg);
            case EmBuffType.AttBuffSelf:
            case EmBuffType.AttBuffOther:
                return typeof(BuffAttckAdd);
            case EmBuffType.NoDef:
                return typeof(BuffNoDef);
        }
        if (bci.CantMove || bci.CantAttack || bci.IsDizziness || bci.IsDance)
        {
            return typeof(BuffControl);
        }
        if (bci.AddHp != 0)
        {
            return typeof(BuffHpChange);
        }
        if (bci.ModelScale > 0f)
        {
            return typeof(BuffModelScale);
        }
        if (bci.AddBuffID > 0)
        {
            return typeof(BuffAddBuff);
        }
        return typeof(BuffAttribute);
    }

    #endregion

    #region pause

    /// <summary>
    /// Pauses (or resumes) every node tagged tag except the one given (the caster of a big skill).
    /// </summary>
    public void SetNodePasue(bool pause, string tag, GameObject except)
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
        {
            if (go == except)
            {
                continue;
            }
            BattleNode node = go.GetComponent<BattleNode>();
            if (node != null)
            {
                node.IsPasue = pause;
            }
        }
    }

    #endregion

    #region effects

    private GameObject CreateEffect(string effId)
    {
        SkillListConfigItem item = ConfigManager.GetConfig<SkillListConfigItem>(effId);
        if (item == null || string.IsNullOrEmpty(item.ResName))
        {
            return null;
        }
        var prefab = Resources.Load("Skill/" + item.ResName) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        var go = Instantiate(prefab) as GameObject;
        m_effects.Add(go);
        return go;
    }

    private void Remove(GameObject go)
    {
        m_effects.Remove(go);
        if (go != null)
        {
            Destroy(go);
        }
    }

    /// <summary>
    /// An effect on the target (bound to it, or left where it was) for playTime seconds.
    /// </summary>
    public IEnumerator PlayPointEff(string effId, float playTime, BattleNode node, GameObject target, bool binding = false)
    {
        GameObject eff = CreateEffect(effId);
        if (eff == null || target == null)
        {
            Remove(eff);
            yield break;
        }
        eff.transform.position = target.transform.position;
        if (binding)
        {
            eff.transform.parent = target.transform;
        }
        yield return new WaitForSeconds(playTime);
        Remove(eff);
    }

    /// <summary>
    /// After delay, an effect flies in an arc from the caster to the target in playTime seconds.
    /// </summary>
    public IEnumerator PlayCurveEff(string effId, float playTime, float delay, BattleNode node, GameObject target)
    {
        yield return new WaitForSeconds(delay);
        if (node == null || target == null)
        {
            yield break;
        }
        GameObject eff = CreateEffect(effId);
        if (eff == null)
        {
            yield break;
        }
        Vector3 from = node.transform.position;
        float t = 0f;
        while (t < playTime && eff != null && target != null)
        {
            float k = playTime <= 0f ? 1f : t / playTime;
            Vector3 pos = Vector3.Lerp(from, target.transform.position, k);
            pos.y += Mathf.Sin(k * Mathf.PI) * 2f;
            eff.transform.position = pos;
            t += Time.deltaTime;
            yield return 1;
        }
        Remove(eff);
    }

    /// <summary>
    /// A line effect from the caster across the enemy side, kept for time seconds.
    /// </summary>
    public IEnumerator PlaySuckLineEff(bool isLeft, string effId, BattleNode node, SkillConfigItem cfg, float time)
    {
        GameObject eff = CreateEffect(effId);
        if (eff == null || node == null)
        {
            Remove(eff);
            yield break;
        }
        eff.transform.position = node.transform.position;
        eff.transform.localScale = new Vector3(isLeft ? 1f : -1f, 1f, 1f);
        yield return new WaitForSeconds(time);
        Remove(eff);
    }

    /// <summary>
    /// The skill's hit (or play) effect on the target, kept for the skill's PlayTime (1 s when
    /// it has none).
    /// </summary>
    public IEnumerator CreateEffectRes(string skillId, EffectPlayType type, GameObject root, GameObject target)
    {
        SkillConfigItem cfg = ConfigManager.GetConfig<SkillConfigItem>(skillId);
        if (cfg == null || target == null)
        {
            yield break;
        }
        string effId = type == EffectPlayType.Hit ? cfg.HitSkillId : cfg.PlaySkillId;
        GameObject eff = CreateEffect(effId);
        if (eff == null)
        {
            yield break;
        }
        eff.transform.parent = target.transform;
        eff.transform.localPosition = Vector3.zero;
        if (type == EffectPlayType.Play)
        {
            // An arena cast's effect strikes for its caster (Skill3D hands the node to its collider).
            eff.GetComponent<Skill3D>().SetSkillData(root.GetComponent<ArenaNode>());
        }
        yield return new WaitForSeconds(cfg.PlayTime > 0f ? cfg.PlayTime : 1f);
        Remove(eff);
    }

    /// <summary>
    /// A 2D skill effect (SkillBehavior) reports its end; it destroys itself.
    /// </summary>
    public void EffectEnd(GameObject belong, GameObject target, GameObject selfObj)
    {
        m_effects.Remove(selfObj);
    }

    #endregion
}
