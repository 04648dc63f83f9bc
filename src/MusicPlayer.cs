/*
 * Keeps a list of clips and plays one by index or by name on an AudioSource that it finds or adds
 * on first use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one of its AudioClips (by index or by clip name) on the object's AudioSource, unless
/// the player has turned the music off.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    public List<AudioClip> AudioClips = new List<AudioClip>();

    private AudioSource m_source;

    protected AudioSource Source
    {
        get
        {
            // Reuses an AudioSource already on the object before adding a new one.
            if (m_source == null)
            {
                m_source = GetComponent<AudioSource>();
                if (m_source == null)
                {
                    m_source = gameObject.AddComponent<AudioSource>();
                }
            }
            return m_source;
        }
    }

    public void Play(int index, bool loop = false)
    {
        // An index outside the list is ignored.
        if (index < 0 || index >= AudioClips.Count)
        {
            return;
        }
        Play(AudioClips[index], loop);
    }

    public void Play(string clipName, bool loop = false)
    {
        // The first clip with that name plays; if none matches, nothing plays.
        foreach (AudioClip clip in AudioClips)
        {
            if (clip != null && clip.name == clipName)
            {
                Play(clip, loop);
                return;
            }
        }
    }

    protected void Play(AudioClip clip, bool loop)
    {
        if (clip == null || !LocalStoreData.SGame.SettingMusicOff)
        {
            return;
        }
        AudioSource source = Source;
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }

    public void Stop()
    {
        // Does nothing until a clip has played, because the source is fetched only by Play.
        if (m_source != null)
        {
            m_source.Stop();
        }
    }
}
