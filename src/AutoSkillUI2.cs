/*
 * Spins Img about its z axis by one degree per frame, wrapping the angle to 0 after it passes
 * -360.
 */
using UnityEngine;

/// <summary>
/// 加速动画
/// </summary>
public class AutoSkillUI2 :MonoBehaviour {
    public GameObject Img;
    private float m_rotainX;

    internal void Update()
    {
        m_rotainX--;
        if (m_rotainX < -360)
        {
            m_rotainX = 0;
        }
        Img.transform.localEulerAngles = new Vector3(0, 0, m_rotainX);
    }
}
