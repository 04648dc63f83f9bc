/*
 * Toggle for automatic skill use, hidden below player level 9. Each click swaps the two sprites
 * and notifies a receiver by method name. While it is on, it spins an image and adds elapsed
 * seconds to CacheData.autoTime, which Start resets to 0.
 */
using UnityEngine;

public class AutoSkillUI : MonoBehaviour
{
    public GameObject UnActiveObj;
    public GameObject ActiveObj;
    public GameObject Img;
    public GameObject Reciver;
    public string OnClickMethed;
    private float m_rotainX;
    public CacheData cdata;
    private bool m_on;

    internal void Start()
    {
        cdata = AppRoot.GetInstance<CacheData>();
        cdata.autoTime = 0;
        if (PlayerData.Lv < 9)
        {
            gameObject.SetActive(false);
            return;
        }
        CheckActive();
    }

    internal void OnClick()
    {
        m_on = !m_on;
        CheckActive();
        if (Reciver != null)
        {
            // DontRequireReceiver means a receiver without the named method is skipped instead of
            // raising an error.
            Reciver.SendMessage(OnClickMethed, SendMessageOptions.DontRequireReceiver);
        }
    }
    internal void CheckActive()
    {
        ActiveObj.SetActive(m_on);
        ActiveObj.GetComponent<UISprite>().MakePixelPerfect();
        Img.SetActive(m_on);
        UnActiveObj.SetActive(!m_on);
        UnActiveObj.GetComponent<UISprite>().MakePixelPerfect(); 
    }
    internal void Update()
    {
        if (Img.activeSelf)
        {
            cdata.autoTime += Time.deltaTime;
            // Turns one degree per frame, so the spin speed follows the frame rate; the angle
            // wraps to 0 once it passes -360.
            m_rotainX--;
            if (m_rotainX < -360)
            {
                m_rotainX = 0;
            }
            Img.transform.localEulerAngles = new Vector3(0, 0, m_rotainX);
        }
    }
}
