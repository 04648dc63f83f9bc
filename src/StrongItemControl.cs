/*
 * Shows one entry in the right list. ShowInfo keeps the config item for the go-to button and fills
 * the name and description labels.
 */
using UnityEngine;

public class StrongItemControl : MonoBehaviour {

    public SecretaryItemConfigItem sitemdata;
    public UILabel _name;
    public UILabel _des;
    public UIButtonMessage gotobtn;

    public void ShowInfo(SecretaryItemConfigItem sitemdata) {
        this.sitemdata = sitemdata;
        _name.text = sitemdata.itemname;
        _des.text = sitemdata.itemdes;
        name = sitemdata.itemid;
    }
}
