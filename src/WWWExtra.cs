/*
 * Downloads a URL in a coroutine, with a timeout on each attempt and spaced retries. Run DoWWW
 * with StartCoroutine. When it ends, Result holds the response text on success, or Error holds one
 * numbered line per failed attempt once m_repeat attempts have failed. Progress is updated while a
 * request is running.
 */
using System.Collections;
using UnityEngine;

public class WWWExtra
{
    readonly float m_time;
    readonly int m_repeat;
    readonly float m_gap;
    int m_index;
    float m_delay;

    public WWWExtra(float timeout, int repeat = 3, float gap = 3f)
    {
        m_time = timeout;
        m_repeat = repeat;
        m_gap = gap;
    }

    public string Error
    {
        get;
        private set;
    }

    public string Result
    {
        get;
        private set;
    }

    public float Progress
    {
        get;
        private set;
    }

    public IEnumerator DoWWW(string host)
    {
        int index = 0;
        string error = string.Empty;
        while (true)
        {
            // m_delay starts at zero and grows by m_gap after each failure, so with the defaults
            // the waits before attempts are 0, 3 and 6 seconds.
            yield return new WaitForSeconds(m_delay);
            float time = 0;
            bool istimeout = false;
            WWW www = new WWW(host);
            while (!www.isDone)
            {
                yield return 1;
                time += Time.deltaTime;
                // Time is summed from frame deltas, and once it passes the timeout the request is
                // disposed and counted as a failure.
                if (time > m_time)
                {
                    www.Dispose();
                    istimeout = true;
                    break;
                }
                this.Progress = www.progress * 100f;
            }
            if (istimeout || !www.isDone || time > m_time)
            {
                index++;
                error += string.Format("{0}:istimeout\n", index);
            }
            else if (!string.IsNullOrEmpty(www.error))
            {
                index++;
                error += string.Format("{0}:{1}\n", index, www.error);
            }
            else
            {
                this.Result = www.text;
                break;
            }
            if (index < m_repeat)
            {
                m_delay += m_gap;
            }
            else
            {
                this.Error = error;
                break;
            }
        }
    }
}
