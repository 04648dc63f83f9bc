/*
 * Plays a non-looping UISpriteAnimation again and again with a random pause between runs, hiding
 * the sprite while idle. Play starts the coroutine loop, and Stop only clears Playing. The loop
 * notices this at its next check and hides the sprite.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UISpriteAnimation))]
public class SpriteAnimationControl : MonoBehaviour {

    public float RandomTimeMin = 5f;

    public float RandomTimeMax = 10f;
    public bool PlayOnAwake;

    public bool DestroyOnEnd;

    public bool Playing
    {
        get;
        private set;
    }

    private UISpriteAnimation m_ani;
    private UISprite m_sp;

    /// <summary>
    /// Starts hidden and stopped; only WaitPlay turns the animation and sprite on.
    /// </summary>
    void Awake()
    {
        m_ani = GetComponent<UISpriteAnimation>();
        m_ani.loop = false;
        m_ani.enabled = false;
        m_sp = GetComponent<UISprite>();
        m_sp.enabled = false;
    }

    void Start()
    {
        if (PlayOnAwake && enabled )
        {

            Play();
        }
    }

    internal void Play()
    {
        Playing = true;
        StartCoroutine(WaitPlay());
    }

    public void Stop()
    {
        Playing = false;
    }
    IEnumerator WaitPlay()
    {
        while (true)
        {
            Show(true);
            if (Playing == false)
            {
                Show(false);
                yield break;
            }
            // Reset restarts the animation from its first frame, and the inner loop then waits one
            // frame at a time until it ends.
            m_ani.Reset();
            while (m_ani.isPlaying)
            {
                if (Playing == false)
                {
                    Show(false);
                    yield break;
                }
                yield return 1;
                
            }
            Show(false);
            // Pauses for a random number of seconds between RandomTimeMin and RandomTimeMax before
            // the next run.
            yield return new WaitForSeconds(Random.Range(RandomTimeMin, RandomTimeMax));
        }
    }

    private void Show(bool tf)
    {
        m_ani.enabled = tf;
        m_sp.enabled = tf;
        // Destroys only after a run ends on its own: Stop clears Playing first, so a stopped
        // object is kept.
        if (tf == false && Playing && DestroyOnEnd)
        {
            Destroy(gameObject);
        }
    }

    public float GetLength()
    {
        m_ani = GetComponent<UISpriteAnimation>();
        if(m_ani == null)
        {
            return 0;
        }
        float length = 0f;
        // E.g. 12 frames at 24 fps gives 0.5 s. The component is fetched again so this works even
        // before Awake.
        length = (float)m_ani.frames / (float)m_ani.framesPerSecond;
        return length;
    }
}
