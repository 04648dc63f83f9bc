/*
 * Forwards clicks and held presses to a target object as a named message. A click sends once. Each
 * OnPress call toggles a held flag: the first starts repeated sends after 1 second, every 0.07
 * seconds, and the next stops them. Disabling resets the flag and stops the repeats.
 */
using UnityEngine;

public class GemOnPress : MonoBehaviour
{
    public GameObject target;
    public string functionName = string.Empty;
    bool isPress = false;
    void OnClick()
    {
        if (enabled)
        {
            Send();
        }
    }
    void OnPress()
    {
        if (enabled)
        {
            isPress = !isPress;
            if (isPress)
            {
                InvokeRepeating("Send", 1.0f, 0.07f); 
            }
            else if (IsInvoking("Send"))
            {
                CancelInvoke("Send");
            }
        }
    }
    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        // With no target set, the message goes to this object, which is then kept as the target
        // for later sends.
        if (target == null) target = gameObject;
        target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }

    void OnDisable()
    {
        isPress = false;
        CancelInvoke("Send");
    }
}
