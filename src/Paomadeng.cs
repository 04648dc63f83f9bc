using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scrolling news line of the main screen. Messages wait in a queue and cross the line one
/// at a time from right to left; the line hides when the queue is empty.
/// </summary>
public class Paomadeng : MonoBehaviour
{
    public UILabel Lab_msg;
    public GameObject Bg;
    public float Speed = 120f;
    public float Width = 800f;

    private readonly List<string> m_queue = new List<string>();
    private bool m_playing;
    private float m_x;

    /// <summary>
    /// urgent puts the message before the ones already waiting.
    /// </summary>
    public void Show(string msg, bool urgent)
    {
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }
        if (urgent)
        {
            m_queue.Insert(0, msg);
        }
        else
        {
            m_queue.Add(msg);
        }
        if (!m_playing)
        {
            PlayNext();
        }
    }

    private void PlayNext()
    {
        if (m_queue.Count == 0)
        {
            m_playing = false;
            SetVisible(false);
            return;
        }
        m_playing = true;
        SetVisible(true);
        Lab_msg.text = m_queue[0];
        m_queue.RemoveAt(0);
        m_x = Width / 2f;
        Lab_msg.transform.localPosition = new Vector3(m_x, 0f, 0f);
    }

    private void SetVisible(bool show)
    {
        if (Bg != null)
        {
            Bg.SetActive(show);
        }
        if (Lab_msg != null)
        {
            Lab_msg.gameObject.SetActive(show);
        }
    }

    private void Update()
    {
        if (!m_playing)
        {
            return;
        }
        m_x -= Speed * Time.deltaTime;
        Lab_msg.transform.localPosition = new Vector3(m_x, 0f, 0f);
        // A message is done once it has moved its own length past the left edge; about 20 units
        // a character.
        if (m_x < -Width / 2f - Lab_msg.text.Length * 20f)
        {
            PlayNext();
        }
    }
}
