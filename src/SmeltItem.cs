/*
 * Bag slot in the smelting view. Show fills it from a bag entry and its prop config, and Init
 * blanks it. Clicks and held presses both pass this item to SmeltPanel2.OnClickAdd.
 */
using UnityEngine;

public class SmeltItem : MonoBehaviour
{
    public UISprite Spr_icon;
    public UISprite Spr_frame;
    public UISprite Spr_tip;
    public UILabel Lab_num;
    public GameObject Eff;
    public string Id;

    public int M_count1 = 0;
    public int M_count2 = 0;

    public int Bindex;
    private bool isPress = false;

    public SmeltPanel2 Sp2;

    public void Show(GameData.BagPropData bpd, int num1 = 0)
    {
        PropUIData pud = GetComponentInChildren<PropUIData>();
        if (pud != null)
        {
            // The PropUIData child is optional; without it only the sprites and labels are set.
            pud.Prop = bpd;
        }
        Bindex = bpd.Index;
        Spr_icon.enabled = true;
        Spr_frame.enabled = true;
        M_count1 = num1;
        M_count2 = bpd.Count;
        PropConfigItem pci = ConfigManager.GetConfig<PropConfigItem>(bpd.RealID);
        Spr_icon.spriteName = pci.Icon;
        Id = bpd.RealID;
        // The frame sprite follows the prop grade, e.g. grade 3 gives "frame3".
        Spr_frame.spriteName = "frame" + pci.Grade;
        // With num1 at 0 only the bag count shows; otherwise the effect and tip appear and the
        // label reads num1/count, e.g. 2 and 5 give "2/5".
        if (M_count1 == 0)
        {
            Eff.SetActive(false);
            Spr_tip.gameObject.SetActive(false);
            Lab_num.text = M_count2.ToString();
        }
        else
        {
            Eff.SetActive(true);
            Spr_tip.gameObject.SetActive(true);
            Lab_num.text = M_count1 + "/" + M_count2;
        }
        

    }

    public void Init()
    {
        Spr_icon.enabled = false;
        Spr_frame.enabled = false;
        Eff.SetActive(false);
        Spr_tip.gameObject.SetActive(false);
        M_count1 = 0;
        M_count2 = 0;
        Lab_num.text = string.Empty;
    }

    public void OnClick()
    {
        Sp2.OnClickAdd(this);
    }

    public void OnPress()
    {
        // Each call flips the pressed flag: the first call starts repeated adds after 1 second,
        // every 0.07 seconds (about 14 per second), and the next call stops them.
        isPress = !isPress;
        if (isPress == true)
        {
            InvokeRepeating("add", 1.00f, 0.07f);
        }
        else
        {
			if (IsInvoking("add"))
			{
				CancelInvoke("add");
			}
        }
    }

    void add()
    {
        Sp2.OnClickAdd(this);
    }

    private void OnDisable()
    {
        // Disabling resets the flag and stops the repeat, so the next press starts again from the
        // first state.
        isPress = false;
        CancelInvoke("add");
    }

}
