/*
 * Fills one arena opponent card. SetInformation stores the sex value and passes the view data to
 * SetInit, which fills the name, league, rank, level and power labels. SetInit then calls
 * SetHeros, which spawns one Hero prefab copy under Grid for each dictionary entry. Each copy's
 * JjcHeroControl receives the entry key, quality, level and the stored sex, so the sex must be set
 * before SetHeros runs. GridClean and Clean both empty the labels and destroy the grid's children.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class JjcHero : MonoBehaviour
{
    public UILabel ViewName;
    public UILabel ViewLegion;
    public UILabel ViewRank;
    public UILabel ViewLv;
    public UILabel ViewPower;
    public GameObject Hero;
    public UIGrid Grid;
    private int m_id;
    /// <summary>
    /// Written by SetInformation and read by SetHeros for every spawned hero; it stays 0 until
    /// SetInformation is first called.
    /// </summary>
    private int m_sex;
    void Start()
    {

    }
    void Update()
    {

    }

    public void SetInformation(JjcView viewInfo, string m_rank, int sex)
    {
        m_sex = sex;
        SetInit(viewInfo, m_rank);
    }

    private void SetInit(JjcView viewInfo, string rank)
    {
        ViewName.text = viewInfo.info.r_name;
        ViewLegion.text = viewInfo.info.league_name;
        ViewRank.text = rank;
        ViewLv.text = viewInfo.info.level;
        ViewPower.text = viewInfo.info.fihgting;
        SetHeros(viewInfo.generalInfo);
    }

    public void GridClean()
    {
        Grid.Reposition();
        ViewName.text = string.Empty;
        ViewLegion.text = string.Empty;
        ViewRank.text = string.Empty;
        ViewLv.text = string.Empty;
        ViewPower.text = string.Empty;
        // Unity's Destroy is deferred to the end of the frame, so childCount does not shrink
        // inside this loop and every child is visited.
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            Destroy(Grid.transform.GetChild(i).gameObject);
        }
    }
    public void SetHeros(Dictionary<string, GeneralInfo> dic)
    {
        for (int i = 0; i < dic.Count; i++)
        {
            GameObject obj = Instantiate(Hero) as GameObject;
            obj.transform.parent = Grid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(0, 0, -1);
            Grid.Reposition();
            // The keys are copied to a new list on each pass to get the i-th key, so the order
            // follows the dictionary's enumeration order.
            string key = dic.Keys.ToList()[i];
            string icon = dic[key].quality.ToString();
            string lv = dic[key].level.ToString();
            JjcHeroControl heroControl = obj.GetComponent<JjcHeroControl>();
            // The key becomes the portrait sprite name and the quality becomes the frame suffix
            // inside JjcHeroControl.Show.
            heroControl.Show(key, icon, lv, m_sex);
        }
    }
    public void Clean()
    {
        // The same deferred Destroy lets this loop reach every child even though the children are
        // removed.
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            Destroy(Grid.transform.GetChild(i).gameObject);
        }
        ViewName.text = string.Empty;
        ViewLegion.text = string.Empty;
        ViewRank.text = string.Empty;
        ViewLv.text = string.Empty;
        ViewPower.text = string.Empty;
    }
}
