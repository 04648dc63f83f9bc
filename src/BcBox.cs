/*
 * Drives one clickable box in the scene. SetImgState picks which visuals (State_1, State_2,
 * effect) and which of the two colliders are active for a box type. OnClick then reads whether
 * Coll2 is enabled to choose which message to send to sendObj, passing this object's name. Click
 * routing therefore follows the last SetImgState call.
 */
using UnityEngine;

public class BcBox : MonoBehaviour
{
    public GameObject sendObj;
    public GameObject effect;
    public GameObject State_1;
    public GameObject State_2;
    public Collider coll;
    public Collider Coll2;

    void OnClick()
    {
        // Of SetImgState's cases, only BoxUnActive enables Coll2, so that state sends OnBox; the
        // open and close states send OnClickShowBoxUI.
        if (Coll2.enabled)
        {
            if (sendObj)
            {
                sendObj.SendMessage("OnBox", name, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (sendObj)
        {
            sendObj.SendMessage("OnClickShowBoxUI", name, SendMessageOptions.DontRequireReceiver);
        }


    }

    public void SetImgState(BcEnumBoxType type)
    {
        transform.GetComponent<Collider>().enabled = true;
        State_2.SetActive(false);

        // Activates State_2's grandparent so the box visuals can show no matter what state they
        // were left in.
        State_2.transform.parent.parent.gameObject.SetActive(true);
        

        // coll starts off for every type, and only BoxOpen turns it back on; a value outside the
        // three cases leaves coll off and State_2 hidden.
        coll.enabled = false;
        switch (type)
        {
            case BcEnumBoxType.BoxOpen:
                effect.SetActive(true);
                State_2.SetActive(false);
                State_1.SetActive(false);
                Coll2.enabled = false;
                coll.enabled = true;
                break;
            case BcEnumBoxType.BoxClose:
                State_2.SetActive(true);
                State_1.SetActive(false);
                Coll2.enabled = false;
                effect.SetActive(false);
                break;
            case BcEnumBoxType.BoxUnActive:
                State_1.SetActive(true);
                effect.SetActive(false);
                Coll2.enabled = true;
                coll.enabled = false;
                break;
        }


    }


}
