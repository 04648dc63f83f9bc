/*
 * Sets up one button in a list of server groups. Show fills the label with a server number range,
 * picks which of two backgrounds is visible, and stores both the group number and the object
 * passed in. BrtClick later hands that stored number and this button to the LoginPanel on that
 * object, so Show must run before any click. SelectState and ReturnState switch the same two
 * backgrounds: Bg[1] is the selected look and Bg[0] the normal one.
 */
using UnityEngine;

public class BigAreaControl : MonoBehaviour
{
    public UILabel BigArea;
    public UISprite[] Bg;
    private GameObject m_obj;

    /// <summary>
    /// Group number sent on click. It is set to 10000 for the special entry where both area
    /// arguments are -1.
    /// </summary>
    private int m_bigAera = 0;

    /// <summary>
    /// Each group covers 20 servers, so group n shows ((n-1)*20)+1 to n*20 and bigArea 3 gives
    /// 41-60. When moins20 is set, the range runs from 1 to bigArea2, or from 1 to 20 when bigArea2
    /// is 0. A negative bigArea2 with moins20 leaves the label text unchanged.
    /// </summary>
    public void Show(int bigArea2, int bigArea,GameObject obj, bool moins20 = false, bool islast = false, int cachecount = 0)
    {

        m_obj = obj;
        // With more than one cached entry, the special -1/-1 entry starts in the selected look
        // (Bg[1]) and the last group does not. With one entry or none, the -1/-1 entry starts
        // normal and the last group starts selected.
        if (cachecount > 1)
        {
            if (bigArea2 == -1 && bigArea == -1)
            {
                m_bigAera = 10000;
                Bg[0].gameObject.SetActive(false);
                Bg[1].gameObject.SetActive(true);
                BigArea.text = LocalizationManager.Instance.GATData.Get("BigAreaControl.cs_0");
                return;
            }
            m_bigAera = bigArea;
            Bg[1].gameObject.SetActive(false);
            Bg[0].gameObject.SetActive(true);
            if (moins20)
            {
                if (bigArea2 > 0)
                {
                    BigArea.text = 1 + "-" + bigArea2 + LocalizationManager.Instance.GATData.Get("BigAreaControl.cs_1");
                }
                else if (bigArea2 == 0)
                {
                    BigArea.text = 1 + "-" + 20 + LocalizationManager.Instance.GATData.Get("BigAreaControl.cs_2");
                }
            }
            else if (!islast)
            {
                BigArea.text = (((m_bigAera - 1) * 20) + 1) + "-" + (m_bigAera * 20) + LocalizationManager.Instance.GATData.Get("BigAreaControl.cs_3");
            }
            else
            {
                BigArea.text = (((m_bigAera - 1) * 20) + 1) + "-" + (m_bigAera * 20) + LocalizationManager.Instance.GATData.Get("BigAreaControl.cs_5"); 
            }
        }
        else
        {
            if (bigArea2 == -1 && bigArea == -1)
            {
                m_bigAera = 10000;
                Bg[1].gameObject.SetActive(false);
                Bg[0].gameObject.SetActive(true);
                BigArea.text = LocalizationManager.Instance.GATData.Get("BigAreaControl.cs_6");
                return;
            }
            m_bigAera = bigArea;
            if (islast)
            {
                Bg[0].gameObject.SetActive(false);
                Bg[1].gameObject.SetActive(true);
            }
            else
            {
                Bg[1].gameObject.SetActive(false);
                Bg[0].gameObject.SetActive(true);
            }

            if (moins20)
            {
                if (bigArea2 > 0)
                {
                    BigArea.text = 1 + "-" + bigArea2 + LocalizationManager.Instance.GATData.Get("BigAreaControl.cs_7");
                }
                else if (bigArea2 == 0)
                {
                    BigArea.text = 1 + "-" + 20 + LocalizationManager.Instance.GATData.Get("BigAreaControl.cs_8");
                }
            }
            else if (!islast)
            {
                BigArea.text = (((m_bigAera - 1) * 20) + 1) + "-" + (m_bigAera * 20) + LocalizationManager.Instance.GATData.Get("BigAreaControl.cs_9");
            }
            else if (bigArea2 > 0)
            {
                // The last group ends at its real server count, so bigArea 3 with bigArea2 7 gives
                // 41-47.
                BigArea.text = (((m_bigAera - 1) * 20) + 1) + "-" + (((m_bigAera - 1) * 20) + bigArea2) + LocalizationManager.Instance.GATData.Get("BigAreaControl.cs_10");
            }
            else if (bigArea2 == 0)
            {
                BigArea.text = (((m_bigAera - 1) * 20) + 1) + "-" + (m_bigAera * 20) + LocalizationManager.Instance.GATData.Get("BigAreaControl.cs_11");
            }
        }
    }


    /// <summary>
    /// 选择具体区服
    /// </summary>
    public void BrtClick()
    {
        // m_obj must carry a LoginPanel, and only Show sets it.
        var obj = m_obj.GetComponent<LoginPanel>();
        obj.OtherGameobj(m_bigAera, gameObject);
    }

    public void ReturnState()
    {
        Bg[1].gameObject.SetActive(false);
        Bg[0].gameObject.SetActive(true);
    }

    public void SelectState()
    {
        Bg[0].gameObject.SetActive(false);
        Bg[1].gameObject.SetActive(true);
    }
}
