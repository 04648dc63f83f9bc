using UnityEngine;

/// <summary>
/// Destroys its object once the object's sound has finished playing.
/// </summary>
public class SoundDistorySelf : MonoBehaviour
{
    private AudioSource m_source;

    internal void Start()
    {
        m_source = GetComponent<AudioSource>();
    }

    internal void Update()
    {
        if (m_source == null || !m_source.isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
