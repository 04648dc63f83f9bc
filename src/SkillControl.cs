/*
 * Keeps named skill effect objects in a dictionary, which OnDestroy destroys and clears, and keeps
 * CurAni at real-time speed whatever Time.timeScale is.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class SkillControl : MonoBehaviour {

    public AnimationState CurAni;

    private Dictionary<string, GameObject> m_skills=new Dictionary<string, GameObject>();

    internal void Start()
    {

    }
    /// <summary>
    /// Ends at once when eftname is already stored; otherwise it finishes after one frame.
    /// </summary>
    public IEnumerator PlaySkill(string eftname, bool destroy)
    {
        if (m_skills.ContainsKey(eftname))
        {
            yield break;
        }
            yield return 1;
    }
    /// <summary>
    /// 正在播放吗
    /// </summary>
    /// <param name="spas"></param>
    /// <returns></returns>
    bool IsPlaying(IEnumerable<UISpriteAnimation> spas)
    {
        // True as soon as any animation is playing; an empty sequence gives false.
        foreach (UISpriteAnimation spa in spas)
        {
            if (spa.isPlaying)
            {
                return true;
            }
        }
        return false;
    }

    internal void OnDestroy()
    {
        foreach (KeyValuePair<string, GameObject> kv in m_skills)
        {
            Destroy(kv.Value);
        }
        m_skills = null;
    }

    internal void Update()
    {
        if (CurAni != null)
        {
            // Dividing by timeScale cancels it, e.g. a timeScale of 2 gives a speed of 0.5.
            CurAni.speed = 1f / Time.timeScale;
        }
    }
}
