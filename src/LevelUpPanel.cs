using System.Collections.Generic;
using SerData;
using UnityEngine;

/// <summary>
/// Tells the player his level rose: old and new level, energy, and what the level gave (gold,
/// ingots, food, items). back is the screen that was put aside for it; it comes back when this
/// closes, and the guide learns of the new level.
/// </summary>
public class LevelUpPanel : PopUIPanel
{
    public UILabel Lab_oldLv;
    public UILabel Lab_newLv;
    public UILabel Lab_energy;
    public UILabel Lab_gold;
    public UILabel Lab_ingot;
    public UILabel Lab_food;
    public List<PropUIData> Props = new List<PropUIData>();

    private GameObject m_back;

    public void Show(RoleData role, LevelUpData data, GameObject back)
    {
        m_back = back;
        int oldLv = role != null ? role.level : PlayerData.Lv;
        int newLv = data != null && data.role != null ? data.role.level : PlayerData.Lv;
        Lab_oldLv.text = oldLv.ToString();
        Lab_newLv.text = newLv.ToString();
        if (Lab_energy != null && data != null && data.role != null)
        {
            Lab_energy.text = data.role.energy + "/" + data.role.energy_max;
        }
        Lab_gold.text = (data != null ? data.gold : 0).ToString();
        Lab_ingot.text = (data != null ? data.gold_bond2 : 0).ToString();
        Lab_food.text = (data != null ? data.food : 0).ToString();
        List<SerBagPropData> items = data != null ? data.bagItems : null;
        for (int i = 0; i < Props.Count; i++)
        {
            if (items != null && i < items.Count)
            {
                Props[i].transform.parent.gameObject.SetActive(true);
                PropGridHelp.ShowIcon(Props[i], new GameData.BagPropData(items[i]), items[i].item_count);
            }
            else
            {
                PropGridHelp.HideGrid(Props[i]);
            }
        }
    }

    public void OnOkClick()
    {
        Close();
    }

    protected override void OnClose()
    {
        if (m_back != null)
        {
            m_back.transform.localScale = Vector3.one;
        }
        var guide = FindObjectOfType<GuideManager>();
        if (guide != null)
        {
            guide.StartCoroutine(guide.OnLevelUp());
        }
        base.OnClose();
    }
}
