/*
 * Works out how long an effect hierarchy plays, and plays or stops its sprite animations alongside
 * the base particle control. GetLength starts from the summed delays on plain Delay objects. It
 * then raises the result to the longest finishing time among non-looping particle systems,
 * animation clips, sprite animations and animators, each with its own Delay added.
 */
using UnityEngine;

/// <summary>
/// 三国专用的动画系统
/// </summary>
public class SGZAnimations : ParticleAnimationControl
{
    private SpriteAnimationControl [] m_uianis;
    /// <summary>
    /// 获得动画时长
    /// </summary>
    /// <returns></returns>
    public override float GetLength()
    {
        float length = 0f;

        //检测延时
        Delay[] ds = GetComponentsInChildren<Delay>(true);
        // Delays on a particle, animation or sprite-animation object are skipped here because
        // GetDelayTime adds them to that component's own time.
        foreach (Delay d in ds)
        {
            //无效的延迟
            if (d.GetComponent<ParticleSystem>() != null || d.GetComponent<Animation>() != null ||
                d.GetComponent<SpriteAnimation>() != null)
                continue;
            length += d.delayTime;
        }

        //检测粒子
        ParticleSystem[] pss = GetParticles();
        if (pss != null)
        {
            foreach (ParticleSystem ps in pss)
            {
                if (ps.loop)
                    continue;
                // E.g. a duration of 1, start delay of 0.2, lifetime of 0.5 and a Delay of 0.3
                // finish at 2.0, which replaces any smaller running length.
                float l = ps.duration + ps.startDelay + ps.startLifetime + GetDelayTime(ps);
                if (l > length)
                    length = l;
            }
        }

        //检测动画
        Animation[] ais = GetAnimations();
        if (ais != null)
        {
            foreach (Animation ai in ais)
            {
                if (ai.clip != null)
                {
                    float l = ai.clip.length + GetDelayTime(ai);
                    if (l > length)
                        length = l;
                }
            }
        }

        //检测贴图动画
        SpriteAnimationControl[] sas = GetSpritAnimations();
        if (sas != null)
        {
            foreach (SpriteAnimationControl sa in sas)
            {
                float l = sa.GetLength() + GetDelayTime(sa);
                if (l > length)
                    length = l;
            }
             
        }

        //检测受击动画
        Animator[] arys = GetAnimators();
        if (arys != null)
        {
            foreach (Animator ary in arys)
            {
                // The override controller is built only to read the controller's clips, and only
                // the first clip's length counts.
                AnimatorOverrideController aoc = new AnimatorOverrideController();
                aoc.runtimeAnimatorController = ary.runtimeAnimatorController;
                float l =aoc.clips[0].originalClip.length + GetDelayTime(ary);
                if (l > length)
                    length = l;
            }
        }
        return length;
    }
    private static float GetDelayTime(Component ps)
    {
        float dt = 0f;
        Delay[] dys = ps.GetComponentsInChildren<Delay>(true);
        if (dys != null)
        {
            foreach (Delay d in dys)
            {
                // Each Delay found overwrites dt, so the last one in the hierarchy wins rather
                // than a sum; with none, the result is 0.
                dt = d.delayTime;
            }
        }
        return dt;
    }

    protected override void Play()
    {
        base.Play();
        if (m_uianis != null)
        {
            foreach(SpriteAnimationControl sa in m_uianis)
            {
                sa.Play();
            }
        }
        NetworkLib.LogsManager.Enqueue(Length.ToString());
    }

    public override void Stop()
    {
        base.Stop();
        if (m_uianis != null)
        {
            foreach (SpriteAnimationControl sa in m_uianis)
            {
                sa.Stop();
            }
        }
    }



    internal override void Start()
    {
        base.Start();
        // Unlike GetSpritAnimations, this collects only active children; Play and Stop skip the
        // array while it is still null before Start.
        m_uianis = GetComponentsInChildren<SpriteAnimationControl>();
    }


    public SpriteAnimationControl[] GetSpritAnimations()
    {
        return GetComponentsInChildren<SpriteAnimationControl>(true);
    }
}
