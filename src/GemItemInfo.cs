/*
 * Wraps a single gem icon. Init loads the GUI/GemItem prefab from Resources, instantiates it as a
 * child with a reset local transform, removes its own UIPanel and prepares it in bag mode.
 * FillData then fills it for bag or equipped display, and Clear destroys it. FillData and
 * SetInfoVisbale use the instance directly, so they need Init first and cannot run after Clear.
 */
using UnityEngine;

public class GemItemInfo : MonoBehaviour
{
    /// <summary>
    /// The one instantiated prefab; it is null before Init and after Clear.
    /// </summary>
    private GameObject goTmplate;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    internal void Init()
    {
        Object objPrefab = Resources.Load("GUI/GemItem");

        //根据Prefabe创建object
        goTmplate = Instantiate(objPrefab) as GameObject;
        goTmplate.name = "GemItem0";
        goTmplate.transform.parent = gameObject.transform;
        goTmplate.transform.localScale = Vector3.one;
        goTmplate.transform.localPosition = Vector3.zero;
        goTmplate.transform.localEulerAngles = Vector3.zero;

        var panel = goTmplate.GetComponent<UIPanel>();
        if (panel != null)
        {
            // With its own UIPanel removed, the prefab's widgets are drawn by the panel above it
            // in the host hierarchy.
            Destroy(panel);
        }

        var itemUi = goTmplate.GetComponent<GemUIItem>();
        if (itemUi != null)
        {
            itemUi.InitBag();
        }
    }

    internal void FillData(GemUIItemData uiItemData, bool isBag)
    {
        var itemUi = goTmplate.GetComponent<GemUIItem>();
        if (itemUi != null)
        {
            if (isBag)
            {
                itemUi.FillDataBag(uiItemData);
            }
            else
            {
                itemUi.FillDataEqp(uiItemData);
            }
            // After filling, the upgrade effect is shown and the item info part is hidden;
            // SetInfoVisbale can show that part again.
            itemUi.ShowUpgradeEffect();
            itemUi.SetItemInfoVisable(false);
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

    internal void SetInfoVisbale(bool visbale)
    {
        var itemUi = goTmplate.GetComponent<GemUIItem>();
        if (itemUi != null)
        {
            itemUi.SetItemInfoVisable(visbale);
        }
    }
}
