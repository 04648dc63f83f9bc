using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Button that opens a list of options. Picking one keeps its name in SelectName and sends
/// OnPopup(this) to Receiver, or up the hierarchy when none is set. The options are the children
/// of ListRoot, each answering a click; with no ListRoot a click on the button steps through Items.
/// </summary>
public class UIPopupListButton : MonoBehaviour
{
    [HideInInspector]
    public GameObject ListRoot;
    public List<string> Items = new List<string>();
    [HideInInspector]
    public GameObject Receiver;
    public string FunctionName = "OnPopup";

    public string SelectName { get; private set; }

    internal void Awake()
    {
        SelectName = Items.Count > 0 ? Items[0] : string.Empty;
        if (ListRoot == null)
        {
            return;
        }
        ListRoot.SetActive(false);
        foreach (Transform option in ListRoot.transform)
        {
            UIEventListener.Get(option.gameObject).onClick = OnOption;
        }
    }

    internal void OnClick()
    {
        if (ListRoot != null)
        {
            ListRoot.SetActive(!ListRoot.activeSelf);
        }
        else if (Items.Count > 0)
        {
            int index = (Items.IndexOf(SelectName) + 1) % Items.Count;
            Select(Items[index]);
        }
    }

    void OnOption(GameObject option)
    {
        ListRoot.SetActive(false);
        Select(option.name);
    }

    /// <summary>
    /// 选中某一项
    /// </summary>
    public void Select(string name)
    {
        SelectName = name;
        if (Receiver != null)
        {
            Receiver.SendMessage(FunctionName, this, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendMessageUpwards(FunctionName, this, SendMessageOptions.DontRequireReceiver);
        }
    }
}
