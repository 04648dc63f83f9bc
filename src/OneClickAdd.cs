/*
 * Plus button for a OneClickSlider: each click adds one unit, and holding adds again every 0.07
 * seconds after one second.
 */
using UnityEngine;

public class OneClickAdd : MonoBehaviour
{
    public OneClickSlider ocs;

    bool isPress = false;

    public void OnClick()
    {
        ocs.OnClickAdd();
    }

    public void OnPress()
    {
        // Flips on each OnPress call, so press and release must arrive as a pair to start and then
        // stop the repeat.
        isPress = !isPress;

        if(isPress)
        {
            InvokeRepeating("add",1,0.07f);
        }
        else if(IsInvoking("add"))
        {
            CancelInvoke("add");
        }
    }

    void add()
    {
        ocs.OnClickAdd();
    }

    private void OnDisable()
    {
        isPress = false;
        CancelInvoke("add");
    }
}
