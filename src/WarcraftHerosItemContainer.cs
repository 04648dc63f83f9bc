/*
 * Wraps a single WarcraftHerosItem child. Init instantiates that child from
 * "GUI/WarcraftHerosItem", parents it here, points its UIForwardEvents at the drag parent and
 * hides it. The other methods forward to the child and do nothing when it is absent.
 */
using UnityEngine;

public class WarcraftHerosItemContainer : MonoBehaviour {
    WarcraftHerosItem mWarcraftHerosItem;
    
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnDestroy() {
        if (mWarcraftHerosItem != null) {
            mWarcraftHerosItem = null;
        }
    }
    
    public void Init(GameObject goDragParent) {
        Object tObject = Resources.Load("GUI/WarcraftHerosItem");
        GameObject go = (Object.Instantiate(tObject)) as GameObject;
        go.name = "WarcraftHerosItem";
        go.transform.parent = this.gameObject.transform;

        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        UIForwardEvents uiForwardEvents = go.GetComponent<UIForwardEvents>();
        if (uiForwardEvents != null) {
            // Events the item receives are forwarded to goDragParent, so input on the item also
            // reaches the drag parent.
            uiForwardEvents.target = goDragParent;
        }
        
        mWarcraftHerosItem = go.GetComponent<WarcraftHerosItem>();
        mWarcraftHerosItem.Init();
    }

    internal void FillData(GameData.RedHeroData redHeroData, int index, WarcraftHerosItem.HandleWarcraftHerosItem handleWarcraftHerosItem) {
        if (redHeroData == null) {
            return;
        }
        // A cloned container arrives without this reference. It finds the child by the name Init
        // gave it, and resets it with Init before filling.
        if (mWarcraftHerosItem == null) {
            Transform childTransform = ObjectHelp.GetChildComponent<Transform>(this.gameObject, "WarcraftHerosItem");
            mWarcraftHerosItem = childTransform.gameObject.GetComponent<WarcraftHerosItem>();
            mWarcraftHerosItem.Init();
        }
        if (mWarcraftHerosItem != null) {
            mWarcraftHerosItem.FillData(redHeroData, index);
            mWarcraftHerosItem.SetHandleWarcraftUIItem(handleWarcraftHerosItem);
        }
    }

    internal void Clear() {
        if (mWarcraftHerosItem != null) {
            // Destroys only the child object; the reference here is not cleared.
            Destroy(mWarcraftHerosItem.gameObject);
        }
    }

    internal void CheckedById(int id) {
        if (mWarcraftHerosItem != null) {
            mWarcraftHerosItem.CheckedById(id);
        }
    }

    internal void SetItemLock(bool block) {
        if (mWarcraftHerosItem != null) {
            mWarcraftHerosItem.SetItemLock(block);
        }
    }
}
