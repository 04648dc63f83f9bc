using UnityEngine;

/// <summary>
/// Plays an effect made of particle systems, legacy animations and animators as one: Play starts
/// every part, Stop ends them, GetLength tells how long the whole effect runs. With PlayOnStart
/// the effect plays by itself once it starts.
/// </summary>
public class ParticleAnimationControl : MonoBehaviour
{
    public bool PlayOnStart = true;

    public bool IsPlaying { get; private set; }

    /// <summary>
    /// The length of the effect in seconds, as GetLength measures it.
    /// </summary>
    public float Length
    {
        get { return GetLength(); }
    }

    internal virtual void Start()
    {
        if (PlayOnStart)
        {
            Play();
        }
    }

    public ParticleSystem[] GetParticles()
    {
        return GetComponentsInChildren<ParticleSystem>(true);
    }

    public Animation[] GetAnimations()
    {
        return GetComponentsInChildren<Animation>(true);
    }

    public Animator[] GetAnimators()
    {
        return GetComponentsInChildren<Animator>(true);
    }

    /// <summary>
    /// The longest non-looping particle system or animation clip; subclasses add their own parts.
    /// </summary>
    public virtual float GetLength()
    {
        float length = 0f;
        foreach (var ps in GetParticles())
        {
            if (ps.loop)
            {
                continue;
            }
            length = Mathf.Max(length, ps.duration + ps.startDelay + ps.startLifetime);
        }
        foreach (var ani in GetAnimations())
        {
            if (ani.clip != null)
            {
                length = Mathf.Max(length, ani.clip.length);
            }
        }
        return length;
    }

    /// <summary>
    /// Particle systems restart by being switched on again, as they play on enable.
    /// </summary>
    protected virtual void Play()
    {
        IsPlaying = true;
        foreach (var ps in GetParticles())
        {
            ps.gameObject.SetActive(false);
            ps.gameObject.SetActive(true);
        }
        foreach (var ani in GetAnimations())
        {
            if (ani.clip != null)
            {
                ani.Play(ani.clip.name);
            }
        }
        foreach (var ary in GetAnimators())
        {
            ary.enabled = true;
        }
    }

    public virtual void Stop()
    {
        IsPlaying = false;
        foreach (var ps in GetParticles())
        {
            ps.gameObject.SetActive(false);
        }
        foreach (var ani in GetAnimations())
        {
            ani.Stop();
        }
        foreach (var ary in GetAnimators())
        {
            ary.StopPlayback();
        }
    }
}
