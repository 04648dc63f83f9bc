/*
 * Subtracts one from a value on a target panel. A click sends a single -1 step, and a toggling
 * press starts or stops a repeat that sends -1 every 0.07 s after a one-second delay.
 */
using UnityEngine;

public class Minus : MonoBehaviour
{
    public YijianViewPanel Yijian;
    public OneClickUse OneClick;

    private bool isPress;
    public void OnClick()
    {
        // Yijian takes priority, and OneClick is used only when Yijian is unassigned.
        if (Yijian != null)
        {
            Yijian.OnPress(-1);
        }
        else
        {
            OneClick.OnPress(-1);
        }
    }

    public void OnPress()
    {
        // Each call flips the state, so calls must alternate between start and stop. OnDisable
        // resets it so the next call starts again.
        isPress = !isPress;
        if (isPress)
        {
            InvokeRepeating("minus", 1, 0.07f);
        }
        else
        {
            if (IsInvoking("minus"))
            {
                CancelInvoke("minus");
            }
        }
    }

    private void minus()
    {
        if (Yijian != null)
        {
            Yijian.OnPress(-1);
        }
        else
        {
            OneClick.OnPress(-1);
        }
    }

    void OnDisable()
    {
        isPress = false;
        CancelInvoke("minus");
    }
}
