/*
 * Loads the player's fight history from the server, sorts it newest first by numeric time and adds
 * one grid row per record. Each row uses the Win or Lost prefab depending on the outcome. Clean
 * empties both the list and the rows so that the next Show starts from nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class JjcFightList : MonoBehaviour 
{
    private NetworkManager m_net;
    private UIGrid m_fight;
    private List<FightList> m_fightlist = new List<FightList>();
    public GameObject Win;
    public GameObject Lost;
    public GameObject Panle;

    private void Start()
    {
        
    }

    public NetworkManager Network
    {
        get
        {
            return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>());
        }
    }
    public void Show ()
    {
        // The grid is looked up on every Show; FightList fills it when the server replies.
        m_fight = ObjectHelp.GetChildComponent<UIGrid>(Panle.transform, "grid");
        StartCoroutine(Network.FightList(FightList));
    }

    public void FightList(Jjc jjc)
    {
        int inow = jjc.nowTime;
        // Records are appended to any left over, so Clean must run between two Show calls or
        // entries will repeat.
        for (int i = 0; i < jjc.fightList.Length; i++) {
            m_fightlist.Add(jjc.fightList[i]);
        }
        // Sorts by time in descending order: for example, time "200" goes before "150". int.Parse
        // throws if a time is not numeric.
        m_fightlist.Sort((x, y) => {
            int X = int.Parse(x.time);
            int Y = int.Parse(y.time);
            if(X>Y)
            {
                return -1;
            }
            if (X <Y)
            {
                return 1;
            }
            return 0; 
        });
        for (int i = 0; i < m_fightlist.Count; i++)
        {
            var diif = int.Parse(m_fightlist[i].fightResult);
            var type = int.Parse(m_fightlist[i].fightState);
            var level = m_fightlist[i].level;
            var logkey = m_fightlist[i].logKey;
            var mname = m_fightlist[i].rival_name;
            var rivuid = m_fightlist[i].rival_uid;
            var rank = m_fightlist[i].rank;
            var time = m_fightlist[i].time;
            // fightResult 1 with fightState 1 gives a Win row, and 1 with any other state a Lost
            // row. Result 0 reverses this. Any other result adds no row.
            if (diif ==1)
            {
                if (type == 1)
                {
                    SetFightList(Win, mname, rank, type, diif, logkey, jjc, rivuid, level, time, inow);
                }
                else
                {
                    SetFightList(Lost, mname, rank, type, diif, logkey, jjc, rivuid, level, time, inow);
                }
            }
            else if (diif == 0)
            {
                if (type == 1)
                {
                    SetFightList(Lost, mname, rank, type, diif, logkey, jjc, rivuid, level, time, inow);
                }
                else
                {
                    SetFightList(Win, mname, rank, type, diif, logkey, jjc, rivuid, level, time, inow);
                }
            }
        }
        m_fight.Reposition();
    }

    private void SetFightList(GameObject obj,string mname, string rank,int type,int diif,string logkey,Jjc jjc,string rivaluid,string level,string time,int nowtime)
    {
        var rival = Instantiate(obj) as GameObject;
        rival.transform.parent = m_fight.transform;
        rival.transform.localPosition = Vector3.zero;
        // Sends the row's UI events on to Panle.
        rival.GetComponent<UIForwardEvents>().target = Panle;
        JjcFightListContrl script = rival.GetComponent<JjcFightListContrl>();
        script.SetFight(mname, rank, type, diif, logkey, jjc, rivaluid, level, time, nowtime);
    }

    public void Clean()
    {
        m_fightlist.Clear();
        // Destroy is deferred until after the frame, so childCount stays fixed and every row is
        // removed.
        for(var i = 0; i < m_fight.transform.childCount; i++)
        {
            Destroy(m_fight.transform.GetChild(i).gameObject);
        }
    }
}
