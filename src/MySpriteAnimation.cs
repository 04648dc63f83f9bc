using UnityEngine;

/// <summary>
/// Plays a skill effect's sprite frames (NamePrefix + frame number) on the UISprite below it.
/// At the last frame it loops, or tells the effect (PlayEnd upwards) and, with DestroyOnEnd,
/// removes itself.
/// </summary>
public class MySpriteAnimation : MonoBehaviour
{
    public string NamePrefix = string.Empty;
    public int FrameCount;
    public float FramesPerSecond = 12f;
    public bool loop;
    public bool DestroyOnEnd = true;

    private UISprite m_sprite;
    private float m_time;
    private int m_frame = -1;
    private bool m_ended;

    public float Length
    {
        get { return FramesPerSecond <= 0f ? 0f : FrameCount / FramesPerSecond; }
    }

    internal void Start()
    {
        m_sprite = GetComponentInChildren<UISprite>();
    }

    internal void Update()
    {
        if (m_ended)
        {
            return;
        }
        m_time += UnityEngine.Time.deltaTime;
        int frame = FramesPerSecond <= 0f ? FrameCount : (int)(m_time * FramesPerSecond);
        if (frame >= FrameCount)
        {
            if (loop && FrameCount > 0)
            {
                m_time = 0f;
                frame = 0;
            }
            else
            {
                m_ended = true;
                SendMessageUpwards("PlayEnd", SendMessageOptions.DontRequireReceiver);
                if (DestroyOnEnd && this != null)
                {
                    Destroy(gameObject);
                }
                return;
            }
        }
        if (frame != m_frame && m_sprite != null)
        {
            m_frame = frame;
            m_sprite.spriteName = NamePrefix + frame;
        }
    }
}
