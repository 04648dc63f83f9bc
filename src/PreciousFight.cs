/*
 * Popup for one contested resource building: Show fills the rival's details, the building's level,
 * type and output, works out the loot text, and starts two countdowns. One countdown gates
 * attacking through TimeToClick; the other runs out the building's time and then offers a refresh
 * through NetworkManager. m_click, worked out from the player's own buildings, greys the attack
 * and box when the player already holds a building of the same type. A grab reply and closing both
 * re-enable every building's collider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class PreciousFight : PopUIPanel
{
    public UISprite Log1;

    public UISprite Log2;

    public GameObject Attack;

    public GameObject Box;

    public UILabel BuildingLv;//建筑等级

    public UILabel Speed;//资源速度

    public UILabel Time;//倒计时

    public UILabel Output;//当前的资源

    public UILabel BuildingName;//建筑名称

    public UISprite Icon;

    public UISprite Frame;

    public UILabel Name;//名字

    public UILabel Lv;//等级

    public GameObject DownWuJiang;//武将出征

    public UIGrid Grid;

    int m_sex;

    private NetworkManager m_net;
    /// <summary>
    /// Looked up from AppRoot on first use and cached.
    /// </summary>
    public NetworkManager Network
    {
        get
        {
            return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>());
        }
    }

    string m_canGet;

    GameObject m_obj;

    /// <summary>
    /// Keeps the array from the last Show that passed a non-null one.
    /// </summary>
    string[] m_generals;

    public GameObject Hero;

    string m_canGetName;

    string m_num;

    Dictionary<string,Resoure> m_resources;

    GameObject m_sendMesage;

    /// <summary>
    /// Set by the AttackTime countdown; OnAttack sends a grab only once it is true.
    /// </summary>
    public bool TimeToClick = false;

    /// <summary>
    /// False when the player owns a building of the viewed type; decided in Show.
    /// </summary>
    bool m_click = true;

    /// <summary>
    /// num keys the viewed building in resource and must be present there, as must every id in
    /// myBuilding; obj is the building object whose name is its numeric id, and go receives the
    /// speed-up message. m_num and m_resources are stored before CanClick runs because it reads
    /// both.
    /// </summary>
    public void Show(PreciousBuilding pre,Dictionary<string,Resoure> resource,int[] myBuilding,string[] generals,string num,GameObject obj,int attAckTime,GameObject go)
    {
        m_sendMesage = go;
        m_obj = obj;

        m_num = num;

        m_resources = resource;

        if (generals != null)
        {
            m_generals = generals;
        }

        if (myBuilding != null)
        {
            CanClick(myBuilding);
        }
        else
        {
            m_click = true;
        }

        // The attack button and the box are greyed together when attacking is blocked.
        if (!m_click)
        {
            Attack.GetComponent<UISprite>().Greyed = true;

            Box.GetComponent<UISprite>().Greyed = true;
        }
        else
        {
            Box.GetComponent<UISprite>().Greyed = false;

            Attack.GetComponent<UISprite>().Greyed = false;
        }

        Lv.text = pre.rival.level;

        Output.text = pre.output.ToString();

        BuildingLv.text = "LV." + resource[num].level;

        int reward = 0;

        // Types 1 to 3 set names, icons, rate text and a fixed robot reward of 1000, 500 or 1; any
        // other type leaves reward 0 and these labels unchanged.
        switch (resource[num].type)
        {
            case 1:
                BuildingName.text = "" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_0") + "";
                m_canGetName = "" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_1") + "";
                reward = 1000;
                Log1.spriteName = "PreciousFight09";
                Log2.spriteName = "PreciousFight09";
                Speed.text = resource[num].output + "/" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_2") + "";//每秒钟的速度
                break;
            case 2:
                BuildingName.text = "" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_3") + "";
                m_canGetName = "" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_4") + "";
                reward = 500;
                Log1.spriteName = "PreciousFight04";
                Log2.spriteName = "PreciousFight04";
                Speed.text = resource[num].output + "/" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_5") + "";
                break;
            case 3:
                BuildingName.text = "" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_6") + "";
                m_canGetName = "" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_7") + "";
                reward = 1;
                Log1.spriteName = "PreciousFight08";
                Log2.spriteName = "PreciousFight08";
                Speed.text = resource[num].output + "/" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_8") + "";
                break;
        }

        // Substring throws if the rival uid has fewer than five characters.
        string a = pre.rival.uid.Substring(0, 5);//uid前5位是否匹配robot
        string output;
        // Robot rivals give the fixed reward; other rivals give a tenth of the output rounded up,
        // e.g. output 57 gives 6.
        if (a == "robot")
        {
            output = reward.ToString();
            Name.text = "" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_9") + "";
        }
        else
        {
            output = Math.Ceiling(pre.output * 0.1).ToString();
            Name.text = pre.rival.name;
        }

        m_canGet = output + m_canGetName;

        Frame.spriteName = pre.rival.sex == 1 ? "4999001" : "4999000";

       int time = pre.time;

       // Must be set before the AddHero loop below, which passes it to every hero row.
       m_sex = pre.rival.sex;

       StartCoroutine(LostTime(time));

       StartCoroutine(AttackTime(attAckTime));

       foreach (var hero in pre.rival.generals)
       {
           AddHero(hero.Value, 1);
       }

    }

    /// <summary>
    /// Waits one second per unit; StartCoroutine runs it up to its first wait at once, so a time of
    /// 0 or less sets TimeToClick while Show is still running.
    /// </summary>
    IEnumerator AttackTime(int time)
    {
        while (time > 0)
        {
            time--;
            yield return new WaitForSeconds(1);
        }

        TimeToClick = time <= 0;
    }


    /// <summary>
    /// Decrements before displaying, so a start of 60 shows 59 at once and 0 after 59 seconds; one
    /// second later the loop ends and the refresh confirm appears. A start of 0 or less shows the
    /// confirm at once.
    /// </summary>
    IEnumerator LostTime(int time)
    {
        while (time > 0)
        {
            time--;
           Time.text = MathHelp.SecondsToString(time);
            yield return new WaitForSeconds(1);
        }

        if (time <= 0)
        {
            var guim = AppRoot.GetInstance<GameUIManager>();

            string text = "" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_10") + "、"+LocalizationManager.Instance.GATData.Get("PreciousFight.cs_11")+"";

            guim.ShowConfirm(text, OnYes, null);
        }

    }

    void OnYes()
    {
        // Asks the server to refresh this building, with OneRes as the callback.
        StartCoroutine(Network.PreciousRefresh(OneRes,m_num));
    }

    void OneRes(PreciousBuilding building)
    {
        // The banner is found by a path built from the building object's name, so it must sit at
        // bg/Building/<name>/banner.
        string banner = "bg/Building/" + m_obj.name + "/banner";

        GameObject temp = GameObject.Find(banner);

        temp.GetComponent<UISprite>().spriteName = "PreciousMain08";

        m_obj.GetComponent<Collider>().enabled = true;

        OnClose();
    }

    //武将出征
    public void AddHero(Hero targetGenerals, int hp)
    {
       
        // Each hero row is a copy of the DownWuJiang template, filled with hp, the rival's sex and
        // the general, then parented to Grid before the grid is laid out again.
        GameObject go = Instantiate(DownWuJiang) as GameObject;

        LegionHero LH = go.GetComponent<LegionHero>();

        LH.ShowData(hp, m_sex, targetGenerals, null);

        go.transform.parent = Grid.transform;

        go.transform.localPosition = Vector3.zero;

        Grid.Reposition();
    }

    //无法点击的情况,假如我当前查看的这个矿是石头那么我就不可以攻打这个矿,找到我拥有的所有的矿,查找type相同的矿
    void CanClick(int[] build)
    {
        // Stops at the first owned building of the same type as the viewed one and blocks
        // attacking; otherwise m_click stays true. An empty array leaves m_click at its previous
        // value, and every id must be a key of m_resources.
        foreach (int num in build)
        {
            string num1 = num.ToString();

            if (m_resources[num1].type == m_resources[m_num].type)
            {
                m_click = false;

                break;
            }
            else
            {
                m_click = true;
            }
        }
    }

    /// <summary>
    /// Grabs the building named by m_obj, whose name must parse as an integer, only when attacking
    /// is allowed and the countdown is done. Otherwise it shows a red notice; during the countdown
    /// it also sends OnSpeedUpClick to m_sendMesage with this panel's object, not requiring a
    /// receiver.
    /// </summary>
    public void OnAttack(GameObject obj)
    {
        var guim = AppRoot.GetInstance<GameUIManager>();

        if (m_click)
        {
            if (TimeToClick)
            {
                StartCoroutine(Network.Grab(OnAttackClick, int.Parse(m_obj.name)));
            }
            else
            {
                guim.ShowWord("" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_12") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);

                m_sendMesage.SendMessage("OnSpeedUpClick", this.gameObject, SendMessageOptions.DontRequireReceiver);
            }
            
        }
        else
        {
            guim.ShowWord("" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_13") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
        }
    }

    /// <summary>
    /// Shows the loot text m_canGet in one of three notices: attacking allowed; blocked with the
    /// rival name label equal to the player's name; or blocked for another rival.
    /// </summary>
    public void OnBoxClick(GameObject obj)
    {
        var guim = AppRoot.GetInstance<GameUIManager>();

        if (m_click)
        {
            guim.ShowWord("" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_14") + "" + m_canGet + "" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_15") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
        }
        else
        {
            string a = Name.text;
            if (a == PlayerData.Name)
            {
                guim.ShowWord("" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_16") + "" + m_canGet + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
            }
            else
            {
                guim.ShowWord("" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_17") + "" + m_canGet + "" + LocalizationManager.Instance.GATData.Get("PreciousFight.cs_18") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
            }
        }
    }

    /// <summary>
    /// Re-enables the collider on the first child of each building under bg/Building before
    /// closing; each building needs such a child with a Collider.
    /// </summary>
    public void OnThisClose()
    {
        GameObject a = GameObject.Find("bg/Building");

        for (int i = 0; i < a.transform.childCount; i++)
        {
            Transform b = a.transform.GetChild(i).GetChild(0);

            b.GetComponent<Collider>().enabled = true;

        }

        Close();
    }

    /// <summary>
    /// Grab reply: restores every building's collider as OnThisClose does, then opens the plunder
    /// screen with the stored generals, the reply and the building id.
    /// </summary>
    void OnAttackClick(InFight pr)
    {
        var guim = AppRoot.GetInstance<GameUIManager>();

        GameObject a = GameObject.Find("bg/Building");

        for (int i = 0; i < a.transform.childCount; i++)
        {
            Transform b = a.transform.GetChild(i).GetChild(0);

            b.GetComponent<Collider>().enabled = true;
        }

       guim.ShowPreciousPlunder(m_generals, pr, int.Parse(m_obj.name));
    }

}
