/*
 * Sends an OnBoxClick message, carrying its own object, to its grandparent in the hierarchy
 * whenever its UIButtonMessage fires.
 */
using UnityEngine;

public class JjcBoxContrl : MonoBehaviour
{
    private GameObject m_sendMsgObj;
    private void Start()
    {

        m_sendMsgObj = gameObject.transform.parent.parent.gameObject;
        gameObject.GetComponent<UIButtonMessage>().target = gameObject;
    }

    public void OnBoxClick()
    {
        m_sendMsgObj.SendMessage("OnBoxClick", gameObject, SendMessageOptions.DontRequireReceiver);
        Debug.Log(LocalizationManager.Instance.GATData.Get("JjcBoxContrl.cs_0"));
    }
}
