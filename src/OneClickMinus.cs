/*
 * Minus button for a OneClickSlider: each click removes one unit, and holding removes again every
 * 0.07 seconds after one second.
 */
using UnityEngine;

public class OneClickMinus : MonoBehaviour
{
    public OneClickSlider ocs;

    bool isPress = false;

    public void OnClick()
    {
        ocs.OnClickMinus();
    }

    public void OnPress()
    {
        // Flips on each OnPress call, so press and release must arrive as a pair to start and then
        // stop the repeat.
        isPress = !isPress;

        if (isPress)
        {
            InvokeRepeating("add", 1, 0.07f);
        }
        else if (IsInvoking("add"))
        {
            CancelInvoke("add");
        }
    }

    /// <summary>
    /// Despite its name, this repeat target calls OnClickMinus.
    /// </summary>
    void add()
    {
        ocs.OnClickMinus();
    }

    private void OnDisable()
    {
        isPress = false;
        CancelInvoke("add");
    }
}
