/*
 * Holds one copy of the Warcraftitem prefab as a child and shows a warcraft item's data in it, for
 * either bag or equipped display. Init must run before FillData, which reads the copy. Clear
 * destroys the copy.
 */
using UnityEngine;

public class WarcraftItemInfo : MonoBehaviour 
{
    private GameObject goTmplate;
    void Start () 
    {
    
    }

    void Update () 
    {
        
    }

    internal void Init()
    {
        var obj = Resources.Load("GUI/Warcraftitem");
        goTmplate = Instantiate(obj) as GameObject;
        goTmplate.name = "Warcraftitem0";
        goTmplate.transform.parent = this.gameObject.transform;
        goTmplate.transform.localScale = Vector3.one;
        goTmplate.transform.localPosition = Vector3.zero;
        goTmplate.transform.localEulerAngles = Vector3.zero;
        // The copy's own UIPanel is removed, so the panel above it draws it.
        var panle = goTmplate.GetComponent<UIPanel>();
        if (panle != null)
        {
            Destroy(panle);
        }
        var warcraftUIItem = goTmplate.GetComponent<WarcraftUIItem>();
        if (warcraftUIItem != null)
        {
            warcraftUIItem.InitBag();
        }
    }

    internal void FillData(WarcraftUIItemData uiItemData, bool isBag)
    {
        var warcraftUIItem = goTmplate.GetComponent<WarcraftUIItem>();
        if (warcraftUIItem != null)
        {
            if (isBag)
            {
                warcraftUIItem.FillDataBag(uiItemData);
            }
            else
            {
                warcraftUIItem.FillDataEqp(uiItemData);
            }
            // Each fill plays the upgrade effect and hides the name label.
            warcraftUIItem.ShowUpgradeEffect();
            warcraftUIItem.SetItemInfoVisable(false);
        }
    }

    internal void Clear()
    {
        if (goTmplate != null)
        {
            Destroy(goTmplate);
            goTmplate = null;            
        }
    }
}
