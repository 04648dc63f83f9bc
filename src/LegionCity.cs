/*
 * Shows the detail panel for one legion city. Show derives the city from the first character of
 * the passed name, fills its labels, lists the defending heroes under Grid and enables the attack
 * button only when the city is held by another legion. Pressing attack asks the server for the
 * target again, and Battle uses the fresh reply and the cached cooldowns to show a warning, close
 * the panel or open the plunder view. m_legionname, m_index and m_sex set in Show are reused by
 * the later calls, so Show must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using LinKingLib;

public class LegionCity : PopUIPanel
{
    private NetworkManager m_net;
    public NetworkManager Network
    {
        get
        {
            return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>());
        }
    }

    public GameObject Attack;
    public UILabel LegionName;
    public UILabel DefSucNum;
    public UILabel PointsOccupation;
    public UILabel CityName;
    public UISprite Icon;
    public UISprite Frame;
    public UILabel Name;
    public UILabel Lv;
    public GameObject DownWuJiang;
    public UIGrid Grid;

    private int m_sex;
    private int m_index;
    private string m_legionname;
    private GameObject gob;

    #region
    void Start()
    {

    }

    public void Show(Dictionary<string, SerData.SerRedHeroData> targetGenerals, Dictionary<string, int> general_info, OccupiedData occupiedData, string name, Role role, int index)
    {
        m_index = index;
        // Only the first character is used as the city key, so an empty name throws, and any
        // character other than 1 to 9 leaves CityName untouched by the switch below.
        m_legionname = name.Substring(0, 1);
        Name.text = role.r_name;

        if (role.sex == 1)
        {
            Frame.spriteName = "11010";
        }
        else
        {
            Frame.spriteName = "11000";
        }
        CacheData cacheData = AppRoot.GetInstance<CacheData>();
        m_sex = role.sex;
        switch (m_legionname)
        {
            case "1": CityName.text = "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_0") + ""; break;
            case "2": CityName.text = "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_1") + ""; break;
            case "3": CityName.text = "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_2") + ""; break;
            case "4": CityName.text = "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_3") + ""; break;
            case "5": CityName.text = "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_4") + ""; break;
            case "6": CityName.text = "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_5") + ""; break;
            case "7": CityName.text = "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_6") + ""; break;
            case "8": CityName.text = "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_7") + ""; break;
            case "9": CityName.text = "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_8") + ""; break;
        }
        // Cities 1 and 2 get a label beginning with 3; all others get one beginning with 1.
        if (m_legionname == "1" || m_legionname == "2")
        {
            PointsOccupation.text = "3" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_9") + "/" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_10") + "";
        }
        else
        {
            PointsOccupation.text = "1" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_11") + "/" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_12") + "";
        }
        DefSucNum.text = occupiedData.def_suc_count;
        LegionName.text = occupiedData.occupied_league;
        // For the player's own legion attacking is disabled, and each hero's hp comes from
        // general_info: hp_max when the whole dictionary is null, and 0 for a hero missing from
        // it.
        if (occupiedData.occupied_league == PlayerData.RoleData.league_name)
        {
            Attack.GetComponent<Collider>().enabled = false;
            Attack.GetComponent<UISprite>().Greyed = true;
            foreach (var kvp in targetGenerals)
            {
                if (general_info == null)
                {
                    AddHero(kvp.Value, kvp.Value.hp_max);
                }
                else
                {
                    if (general_info.ContainsKey(kvp.Key) == true)
                    {
                        AddHero(kvp.Value, general_info[kvp.Key]);
                    }
                    else
                    { AddHero(kvp.Value, 0); }
                }
            }
        }
        else
        {
            // Any city not held by the player's legion shows every hero at full hp_max and enables
            // attack.
            foreach (var kvp in targetGenerals)
            { AddHero(kvp.Value, kvp.Value.hp_max); }
            Attack.GetComponent<Collider>().enabled = true;
            Attack.GetComponent<UISprite>().Greyed = false;
        }
        
    }
    /// <summary>
    /// Clones the DownWuJiang template for one hero, parents it under Grid, and repositions the
    /// grid after every addition so the entries are laid out again.
    /// </summary>
    public void AddHero(SerData.SerRedHeroData targetGenerals, int hp)
    {
        GameObject gob = Instantiate(DownWuJiang) as GameObject;
        LegionHero statue = gob.GetComponent<LegionHero>();
        statue.ShowData(hp, m_sex, null, targetGenerals);
        gob.transform.parent = Grid.transform;
        gob.transform.localPosition = Vector3.zero;
        Grid.Reposition();
    }

    /// <summary>
    /// The clicked object is kept so Battle can turn its collider back on when the player is
    /// refused.
    /// </summary>
    public void OnAttack(GameObject obj)
    {
        gob = obj;
        StartCoroutine(Network.GetBattleTargetinfo(m_legionname, Battle));
    }
    private void Battle(BattleTarGetInfo info)
    {
        // A reply without occupiedData is ignored and nothing is shown.
        if (info.occupiedData != null)
        {
            GameUIManager gameui = AppRoot.GetInstance<GameUIManager>();
            if (info.occupiedData.occupied_league != PlayerData.RoleData.league_name)
            {
                CacheData cacheData = AppRoot.GetInstance<CacheData>();
                // i counts down the Oplname entries left to check; the cooldown and plunder checks
                // run only when the last entry is reached without a match, and a match on the
                // player's role name stops the loop.
                int i = 0;
                if (cacheData.Oplname.Count > 0)
                {
                    i = cacheData.Oplname.Count;
                    foreach (var kvp in cacheData.Oplname)
                    {
                        if (kvp.Value.op_name == PlayerData.RoleData.r_name)
                        {
                            Attack.GetComponent<Collider>().enabled = false;
                            gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_13"), new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
                            gob.GetComponent<Collider>().enabled = true;
                            break;
                        }
                        else
                        {
                            // With three entries and no match, i drops from 3 to 2 to 1 over the
                            // first two entries, and the third entry runs the checks below exactly
                            // once.
                            if (i > 1) { i--; }
                            else
                            {
                                // LastCd is checked before AtckCD, so when both are positive only
                                // the LastCd message appears; plunder opens only when both are
                                // zero or less, using the index saved in Show.
                                if (cacheData.LastCd > 0)
                                {
                                    gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_14") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                                }
                                else if (cacheData.AtckCD > 0)
                                {
                                    gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_15") + "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_0") + "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_16") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
                                }
                                else
                                {
                                    gameui.ShowPlunder(m_index);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no Oplname entries the same cooldown order is applied directly.
                    if (cacheData.LastCd > 0)
                    {
                        gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_17") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                    }
                    else if (cacheData.AtckCD > 0)
                    {
                        gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_18") + "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_1") + "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_19") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
                    }
                    else
                    {
                        gameui.ShowPlunder(m_index);
                    }
                }
                
            }
            else
            {
                // The city now belongs to the player's legion, so the panel is closed after the
                // message.
                gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_20") + "" + LocalizationManager.Instance.GATData.Get("LegionCity.cs_2") + LocalizationManager.Instance.GATData.Get("LegionCity.cs_21") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
                Close();
            }
        }
    }

    #endregion
}
