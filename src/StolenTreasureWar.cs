using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One thief: his name, picture and the items he carries. Attack goes on to choosing the heroes
/// for the fight against him.
/// </summary>
public class StolenTreasureWar : PopUIPanel
{
    public UILabel Lab_name;
    public UISprite Spr_icon;
    public UISprite[] Spr_items;

    private int m_id;
    private int m_pos;

    public void Show(string lablename, string imgid, int id, int pos, List<string> objid)
    {
        m_id = id;
        m_pos = pos;
        Lab_name.text = lablename;
        Spr_icon.spriteName = imgid;
        for (int i = 0; i < Spr_items.Length; i++)
        {
            bool has = objid != null && i < objid.Count;
            Spr_items[i].gameObject.SetActive(has);
            if (has)
            {
                Spr_items[i].spriteName = objid[i];
            }
        }
    }

    public void OnAttackClick()
    {
        Close();
        Gui.ShowPlunder(m_id, m_pos);
    }

    public void OnCloseClick()
    {
        Close();
    }
}
