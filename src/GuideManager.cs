/*
 * Tracks the current guide id and step, copies them into the saved account when one exists, and
 * opens the guide panel when the player's level or a normal PVE map node matches an entry in the
 * guide config. Start waits for the game to be ready, then restores the saved position, or id and
 * step "1001" when there is no account. Both message handlers load the config through WaitLoadCfg
 * before looking anything up. Next moves to the step's next id and also sends that id to the
 * server.
 */
using System.Collections;
using UnityEngine;

public class GuideManager : MonoBehaviour, IMsgLevelUp, IMsgMapNodeComplete
{

    private GuideCfg m_cfg;
    private bool m_loading;

    IEnumerator Start()
    {
        // Checks once per frame until the game reports ready, so Init never reads account data too
        // early.
        while(!GameManager.GameReady)
        {
            yield return 1;
        }
        Init();
    }

    void Awake()
    {
    }

    public void Init()
    {
        string id = LocalStoreData.SAccount == null ? "1001" : LocalStoreData.SAccount.GuideCurIndex;
        string step = LocalStoreData.SAccount == null ? "1001" : LocalStoreData.SAccount.GuideCurIndexStep;

        this.Guide(id, step);
    }


    private IEnumerator WaitLoadCfg()
    {
        if(m_cfg != null)
        {
            yield break;
        }

        if(m_loading)
        {
            yield break;
        }

        Loader loader = new Loader("cfg", EmResType.Guide, 9999, ConfigManager.ResKey);
        yield return StartCoroutine(loader.Load());
        m_cfg = loader.GetContent<GuideCfg>();

        Debug.Log(m_cfg == null);
        yield return 1;
        m_loading = false;
    }

    public IEnumerator OnLevelUp()
    {
        // Runs the config load to completion first; later calls return at once because m_cfg is
        // already set.
        yield return StartCoroutine(WaitLoadCfg());

        int nowlv = PlayerData.Lv;

        GuidelMapper guide = m_cfg.GetStepIDByLevel(nowlv.ToString());
        if(guide == null)
        {
            yield break;
        }

        this.GuideAndShow(guide.GuideID, guide.StepID);
    }

    private void GuideAndShow(string gid, string step)
    {
        Guide(gid, step);
        // Guide records the new position before the panel is looked up, so a panel shown here can
        // display the new step; with no panel in the scene only the position changes.
        GuidePanel view = FindObjectOfType<GuidePanel>();
        if(view != null)
        {
            view.Show();
        }
    }
    
    public string CurGuide
    {
        get;
        private set;
    }
    
    public string CurGuideStep
    {
        get;
        private set;
    }

    public void Guide(string gid, string step)
    {
        this.CurGuide = gid;
        this.CurGuideStep = step;

        if(LocalStoreData.SAccount != null)
        {
            LocalStoreData.SAccount.GuideCurIndex = gid;
            LocalStoreData.SAccount.GuideCurIndexStep = step;
        }
    }
    

    public void Next(EGuideStepsConfigItem step)
    {
        GuideAndShow(step.GuideID, step.NextID);

        NetworkManager network = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(network.SaveGuideInfo(step.NextID));
    }

    public IEnumerator OnMapNodeComplete(IBattleArg arg)
    {
        Debug.Log("OnMapNodeComplete");
        if(arg.ArgType != EmBattleArgType.PVENormal)
        {
            yield break;
        }

        string nodeid = ((PVEBattleArg)arg).ChildID;
        yield return StartCoroutine(WaitLoadCfg());

        GuidelMapper guide = m_cfg.GetStepIDByBattle(nodeid);

        if(guide == null)
        {
            yield break;
        }

        // Throws on a node id that is not an integer. The guide shows only when the current level
        // is at most this node: node 1005 with CurLevel 1003 shows it, but CurLevel 1006 does not.
        int curid = int.Parse(nodeid);
        if(LocalStoreData.SLevel.CurLevel <= curid)
        {
            GuideAndShow(guide.GuideID, guide.StepID);
            Debug.Log("OnMapNodeCompleteEnd");
        }
    }
}
