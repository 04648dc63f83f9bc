/*
 * Pans the object it sits on by dragging with the mouse or a single touch, clamped to a
 * MinPos–MaxPos box. On button down, Update records the start position and screen point. While the
 * drag lasts, it moves the transform by the world-space difference between that point and the
 * pointer, and it ends the drag on button up. With Easing on, release starts DoSlowDown, which
 * keeps the camera gliding while losing speed. Lock or a multi-touch gesture stops dragging. UI
 * focus blocks starting a drag unless IngornUI is set, and every move goes through LimitPos.
 */
using System.Collections;

using JetBrains.Annotations;

using UnityEngine;

/// <summary>
/// 相机拖拽
/// </summary>
public class CameraDrag : MonoBehaviour
{
    #region Data

    private Vector3 m_ori, m_screen;
    private bool m_lock;

    #endregion

    #region Member

    private GameUIManager m_sui;
    public bool Draging { get; private set; }
    public Vector3 MinPos = Vector3.zero, MaxPos = Vector3.zero;

    public bool Lock
    {
        get { return m_lock; }
        set
        {
            m_lock = value;
            Draging = false;
        }
    }

    public bool Easing;
    public float SlowDown = 1.0f;
    public float Gap = 1.0f;

    Vector3 m_oldpos;

    #endregion

    internal void Update()
    {
        var pos = transform.position;
        if (m_lock)
        {
            LimitPos(pos);
            return;
        }
        if (Camera.main == null)
        {
            return;
        }
        if(Input.touchCount>1)
        {
            Draging = false;
            return;
        }
        if (!IngornUI)
        {
            if (m_sui == null)
            {
                m_sui = AppRoot.GetInstance<GameUIManager>();
            }

            // While the UI holds focus, or no GameUIManager is found, a new drag cannot start, but
            // a drag already in progress continues.
            if (m_sui == null || m_sui.Fouced)
            {
                if (!Draging)
                {
                    return;
                }
            }
        }
        
        if (Draging)
        {
            Vector3 mousePos = Input.mousePosition;
            Vector3 opos = Camera.main.ScreenToWorldPoint(m_screen);
            Vector3 npos = Camera.main.ScreenToWorldPoint(mousePos);
            Vector3 posdelta = opos - npos;
            float f = transform.eulerAngles.x;
            // Converts pitch from degrees to radians. Dividing the z delta by sin² stretches
            // forward motion to match the tilt; at 30° sin is 0.5, so z is multiplied by 4. A
            // level camera gets no z motion.
            float s = Mathf.Sin(0.0174532924F * f);
            float sv;
            if (!s.Equals(0))
            {
                sv = 1 / (s * s);
            }
            else
            {
                sv = 0;
            }
            posdelta.z = posdelta.z * sv;
            posdelta.y = 0f;
            pos = m_ori + posdelta;
        }

        LimitPos(pos);
        if (!Draging && Input.GetMouseButtonDown(0))
        {
            m_ori = transform.position;
            m_screen = Input.mousePosition;
            Draging = true;
            if (Easing)
            {
                m_slowing = false;
            }
        }
        if (Input.GetMouseButtonUp(0) && Draging)
        {
            Draging = false;
            if (Easing)
            {
                m_slowing = true;
                StopCoroutine("DoSlowDown");
                StartCoroutine("DoSlowDown", transform.position);
            }
        }
        m_oldpos = transform.position;
    }

    private bool m_slowing;

    [UsedImplicitly]
    private IEnumerator DoSlowDown(Vector3 position)
    {
        // Direction and speed come from the last frame's motion, from m_oldpos to the release
        // position, and motion shorter than Gap does not glide. Speed drops by SlowDown each
        // frame. Gliding stops when clamping keeps a step under Gap, or when a new drag clears
        // m_slowing.
        var delta = (position - m_oldpos).normalized;
        var len = Vector3.Distance(m_oldpos, position);
        if (len < Gap)
            yield break;

        var speed = len / Time.deltaTime;
        while (speed > 0 && m_slowing)
        {
            speed -= SlowDown;
            if (speed <= 0)
                yield break;
            var posdelta = delta * speed*Time.deltaTime;
            var pos = transform.position;

            LimitPos(pos + posdelta);
            if(Vector3.Distance(pos, transform.position) <Gap)
            {
                break;
            }
            yield return 1;
        }
    }

    public bool IngornUI;

    private void LimitPos(Vector3 pos)
    {
        // An all-zero MinPos and MaxPos disables clamping. A position containing NaN is ignored
        // and the transform is left as it was.
        if (MinPos != Vector3.zero || MaxPos != Vector3.zero)
        {
            pos.x = Mathf.Clamp(pos.x, MinPos.x, MaxPos.x);
            pos.y = Mathf.Clamp(pos.y, MinPos.y, MaxPos.y);
            pos.z = Mathf.Clamp(pos.z, MinPos.z, MaxPos.z);
        }
        if (float.IsNaN(pos.x) || float.IsNaN(pos.y) || float.IsNaN(pos.z))
        {
            return;
        }

        transform.position = pos;
    }
}
