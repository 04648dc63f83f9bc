/*
 * Drives a map of fifteen stages. On Start it fetches the progress record (BurningInfo) or the
 * current opponent's battle info, depending on the cached progress index. Whichever response ends
 * the chain calls Init, which updates the reset-count label, paints every town and box by
 * comparing its position with the progress index, and moves the mask and camera to the current
 * stage. The progress record lives in the shared BattleManager, so panels that change it (box
 * rewards, map reset) lead back to Init or GetBurningBattleInfoRes to repaint. Click handlers open
 * the node, box and team popups through GameUIManager, and BcNodeUI reaches OnClickShowAttUI by
 * name via SendMessage.
 */
using System.Collections.Generic;
using UnityEngine;
using SerData;
using GameData;

public class BcMapField : MonoBehaviour
{
    /// <summary>
    /// bcNodes and bcBoxs are read in parallel: SetNodeAndBox loops over bcNodes.Length and uses
    /// the same i for bcBoxs, so bcBoxs must be at least as long.
    /// </summary>
    public BcNode[] bcNodes;
    public BcBox[] bcBoxs;
    public BruningUIPanel mainUI;
    public Transform MaskObj;
    public CameraDrag CamDrag;
    public GameObject Effect;
    /// <summary>
    /// One position per stage, picked by progress index minus one and capped at 14, so at least 15
    /// entries are needed.
    /// </summary>
    public Vector3[] OffsetArr;
    NetworkManager m_net;
    BattleManager m_bm;
    BurningBattleInfo m_burningBattle;
    readonly List<RedHeroData> m_redHeroDatas = new List<RedHeroData>();
    /// <summary>
    /// Horizontal camera limit computed in Awake; SetCamAndMask clamps the camera's MaxPos.x to
    /// ±m_maxX.
    /// </summary>
    float m_maxX;

    List<GameObject> m_heros = new List<GameObject>();

    void Awake()
    {
        GameObject CamObj = GameObject.Find("MainCamera");
        CameraDrag AA = CamObj.GetComponent<CameraDrag>();
        // The limit shrinks as the screen gets wider. For 1920x1080: 320*1920/1080 ≈ 568.9, so X =
        // (int)(2000 - 568.9) = 1431, giving an x range of -1431..1431.
        int X = (int)(2000.0f - 320 * Screen.width / (float)Screen.height);
        AA.MinPos.x = -X;
        AA.MaxPos.x = X;
        m_maxX = X;
    }



    void Update()
    {
        // Polls each frame until the UI panel can be found, because it may appear after this map.
        // Once mainUI is cached, the search stops.
        if (mainUI == null)
        {
            GameObject mainpanel = GameObject.Find("UI/Camera/Panel/burning");
            if (mainpanel != null)
            {
                mainUI = mainpanel.GetComponent<BruningUIPanel>();
                // resetCount 0 means the single reset is still available and shows "1"; any other
                // value shows "0". This matches BruningUIPanel.ResetMap, which allows a reset only
                // at 0, and ReSet, which sets it to 1.
                if (m_bm.BurningInfo.resetCount == 0)
                {
                    mainUI.ResetCount.text = "1";
                }
                else
                {
                    mainUI.ResetCount.text = "0";
                }
            }
        }
    }
    void Start()
    {
        m_net = AppRoot.GetInstance<NetworkManager>();
        m_bm = AppRoot.GetInstance<BattleManager>();
        // No cached progress means fetch it. An index below 15 means only the opponent is needed.
        // At 15 or above, progress is fetched again.
        if (m_bm.BurningInfo == null)
        {
            StartCoroutine(m_net.GetBurningInfo(GetBurningInfoRes));
        }
        else
        {
            if (m_bm.BurningInfo.index < 15)
            {
                StartCoroutine(m_net.GetBurningBattleInfo(GetBurningBattleInfoRes));
            }
            else
            {
                StartCoroutine(m_net.GetBurningInfo(GetBurningInfoRes));
            }
        }

        
    }
    public BurningBattleInfo GetBurningBattle()
    {
        return m_burningBattle;
    }
    /// <summary>
    /// A null response is ignored, so the map stays unpainted. Above 15 the Effect is shown and the
    /// map is painted without an opponent. At 15 or below, painting waits for
    /// GetBurningBattleInfoRes.
    /// </summary>
    void GetBurningInfoRes( BurningInfo obj)
    {
        if (obj != null)
        {
            m_bm.BurningInfo = obj;
            if (obj.index > 15)
            {
                Effect.SetActive(true);
                Init();
            }
            else
            {
                StartCoroutine(m_net.GetBurningBattleInfo(GetBurningBattleInfoRes));
            }
        }
    }

    /// <summary>
    /// Safe to run repeatedly: it repaints from whatever BurningInfo holds now. It runs after
    /// network responses, and BoxContrl sends "Init" to this object when its popup closes.
    /// </summary>
    public void Init()
    {
        
        if (mainUI != null)
        {
            if (m_bm.BurningInfo != null)
            {
                if (m_bm.BurningInfo.resetCount == 0)
                {
                    mainUI.ResetCount.text = "1";
                }
                else
                {
                    mainUI.ResetCount.text = "0";
                }
            }        
        }
        else
        {
            // Unlike the branch above, this path assumes both the panel and BurningInfo exist.
            GameObject mainpanel = GameObject.Find("UI/Camera/Panel/burning");
            mainUI = mainpanel.GetComponent<BruningUIPanel>();
            if (m_bm.BurningInfo.resetCount == 0)
            {
                mainUI.ResetCount.text = "1";
            }
            else
            {
                mainUI.ResetCount.text = "0";
            }
        }
        SetNodeAndBox();
        SetCamAndMask();
    }
    void SetEndNodeAndBox()
    {
        for (int i = 0; i != bcNodes.Length; ++i)
        {
            bcBoxs[i].SetImgState(BcEnumBoxType.BoxOpen);
            bcNodes[i].SetImgState(BcEnumTownType.TownOpen);
        }
    }
    /// <summary>
    /// Treats index as the 1-based current stage. Positions below index-1 are cleared: the town is
    /// shown destroyed and the box is set to BoxOpen unless fetch_info has the key i+1. Position
    /// index-1 is the current stage, and later positions are greyed. Example: index 4 gives cleared
    /// positions 0–2, smoke on 2, current 3, inactive 4 onward.
    /// </summary>
    void SetNodeAndBox()
    {
        for (int i = 0; i != bcNodes.Length; ++i)
        {
            if (m_bm.BurningInfo != null)
            {
                if (i < m_bm.BurningInfo.index - 1)
                {
                    // fetch_info keys are stage numbers as strings, added by
                    // BoxContrl.OnGetRewardInfo when a box reward is received.
                    var info = m_bm.BurningInfo.fetch_info;
                    if (info == null || (info != null && !info.ContainsKey((i + 1).ToString())))
                    {
                        bcBoxs[i].SetImgState(BcEnumBoxType.BoxOpen);
                    }
                    else
                    {
                        bcBoxs[i].SetImgState(BcEnumBoxType.BoxClose);
                    }
                    // Smoke appears only on the most recently cleared town.
                    if (i == m_bm.BurningInfo.index - 2)
                    {
                        bcNodes[i].ShowSmoke();
                    }
                    bcNodes[i].SetImgState(BcEnumTownType.TownClose);
                }
                else if (i == m_bm.BurningInfo.index - 1)
                {
                    // With no rewards recorded, only the first stage's town is opened and
                    // clickable; the current town at any other position stays greyed.
                    if (m_bm.BurningInfo.fetch_info == null)
                    {
                        if (i == 0)
                        {
                            bcNodes[i].SetImgState(BcEnumTownType.TownOpen);
                        }
                        else
                        {
                            bcNodes[i].SetImgState(BcEnumTownType.TownUnActive);
                        }
                        bcBoxs[i].SetImgState(BcEnumBoxType.BoxUnActive);
                    }
                    else
                    {
                        // The key looked up here is i, which is the 1-based number of the previous
                        // stage. When it is present, the current town opens.
                        if (m_bm.BurningInfo.fetch_info.ContainsKey(i.ToString()))
                        {
                            bcNodes[i].SetImgState(BcEnumTownType.TownOpen);
                            bcBoxs[i].SetImgState(BcEnumBoxType.BoxUnActive);
                        }
                        else
                        {
                            bcNodes[i].SetImgState(BcEnumTownType.TownUnActive);
                            // When the previous stage's key is missing, position 1 keeps whatever
                            // box state it already had.
                            if (i > 1)
                            {
                                bcBoxs[i].SetImgState(BcEnumBoxType.BoxUnActive);
                            }
                        }
                    }
                }
                else
                {
                    bcNodes[i].SetImgState(BcEnumTownType.TownUnActive);
                    bcBoxs[i].SetImgState(BcEnumBoxType.BoxUnActive);
                }
                // Stores this map's GameObject in every box's sendObj.
                bcBoxs[i].sendObj = gameObject;
            }

        }


        
        
    }

    /// <summary>
    /// Picks OffsetArr[index-1], capped at slot 14. The mask moves there unclamped. The camera's
    /// MaxPos is that point with x clamped to ±m_maxX and z pulled back by 200; for example, an
    /// offset x of 1800 with m_maxX 1431 gives MaxPos.x 1431.
    /// </summary>
    void SetCamAndMask()
    {
        if (m_bm.BurningInfo != null)
        {
            int Index = m_bm.BurningInfo.index - 1;
            if (Index > 14)
            {
                Index = 14;
            }
            Vector3 OppPos = OffsetArr[Index];
            if (m_bm.BurningInfo != null)
            {
                MaskObj.transform.position = OffsetArr[Index];

                OppPos.x = Mathf.Max(Mathf.Min(OffsetArr[Index].x, m_maxX), -m_maxX);


                CamDrag.MaxPos = OppPos - new Vector3(0.0f, 0.0f, 200.0f);

            }
            else
            {
                MaskObj.transform.position = Vector3.zero;
                CamDrag.MaxPos = Vector3.zero;
            }

            // If the clamped target lies at or left of the left limit, the camera parks at MinPos.
            // Otherwise it centres on town index-1 (index capped at 15, so at most town 14); stage
            // 1 also uses MinPos.
            if (OppPos.x <= CamDrag.MinPos.x)
            {
                CamDrag.transform.position = CamDrag.MinPos;

            }
            else
            {
                int nodeIndex = m_bm.BurningInfo.index;
                if (nodeIndex > 15)
                {
                    nodeIndex = 15;
                }
                if (nodeIndex == 1)
                {
                    CamDrag.transform.position = CamDrag.MinPos;

                }
                else
                {
                    CamDrag.transform.position = bcNodes[nodeIndex - 1].transform.position;
                }
            }
        }
        
    }

    /// <summary>
    /// Internal so BruningUIPanel can pass it as the callback after a map reset. It keeps the
    /// opponent data read by GetBurningBattle and the click handlers, then repaints.
    /// </summary>
    internal void GetBurningBattleInfoRes(BurningBattleInfo obj)
    {
        m_burningBattle = obj;
        Init();
    }
    /// <summary>
    /// Hides the loading cloud and turns response.state into an ErrorMsg enum name, which is looked
    /// up in the localized error table. Confirming the dialog loads the town scene.
    /// </summary>
    public void OnNetRevierError(GameResponseBase response)
    {
        GameManager gm = AppRoot.GetInstance<GameManager>();
        gm.HideCloud();
        LocalizationManager loc = AppRoot.GetInstance<LocalizationManager>();
        GameUIManager uiMgr = AppRoot.GetInstance<GameUIManager>();

        string str = loc.ErrorData.Get(((ErrorMsg)response.state).ToString());
        uiMgr.ShowConfirm(str, delegate()
        {
            OnYes();
        });
    }
    void OnYes()
    {
        GameManager.LoadLevel("Game_Town2", true, false);
    }

    /// <summary>
    /// Rebuilds the hero list from the opponent's generals and sums fight_power. With targetInfo
    /// present, only generals whose GeneralID string is a key count; with it null, all count.
    /// Example: powers 100 and 200 with only the first listed gives "100". It returns without
    /// opening anything if opponent or target data is missing.
    /// </summary>
    void OnClickShowNodeUI(GameObject sender)
    {
        // Cleared first so repeated clicks do not pile up entries in the list handed to the popup.
        m_redHeroDatas.Clear();
        double val = 0.0;
        if (m_burningBattle == null)
        {
            return;
        }
        else
        {
            BurningBattleData obj = m_burningBattle.target;
            if (obj == null)
            {
                return;
            }
            else
            {
                if (obj.targetGenerals != null)
                {
                    foreach (var iter in obj.targetGenerals.Values)
                    {
                        var heroData = new RedHeroData(new RedHeroBattleData(iter), null);

                        m_redHeroDatas.Add(heroData);
                        var typeID = heroData.Data.GeneralID;
                        var ids = typeID.ToString();
                        if (m_burningBattle.targetInfo != null)
                        {
                            if (m_burningBattle.targetInfo.ContainsKey(ids))
                            {
                                val += iter.fight_power;
                            }
                        }
                        else
                        {
                            val += iter.fight_power;
                        }

                    }
                }

            }
        }
        

        GameUIManager mgr = AppRoot.GetInstance<GameUIManager>();
        // The clicked node's object name is passed as the stage id, which BcNodeUI shows as
        // "id/15". The role fields assume target.role is set.
        mgr.ShowBCNodeUI(sender.name, m_redHeroDatas, m_burningBattle.target.role.r_name, m_burningBattle.target.role.league_name, val.ToString(), m_burningBattle.target.role.sex, m_burningBattle.target.role.uid, gameObject);



    }

    void OnBox(string name)
    {
        GameUIManager mgr = AppRoot.GetInstance<GameUIManager>();
        mgr.ShowBattleYulan(name);
    }

    /// <summary>
    /// Passes this map object along with the box name to the box popup.
    /// </summary>
    void OnClickShowBoxUI(string name)
    {
        
        GameUIManager mgr = AppRoot.GetInstance<GameUIManager>();
        mgr.ShowBcBox(gameObject,name);

    }
    /// <summary>
    /// Reached from BcNodeUI.OnAttackClick via SendMessage. It finds and caches the main panel if
    /// needed, opens the team screen, then hides the main panel.
    /// </summary>
    void OnClickShowAttUI()
    {
        GameUIManager mgr = AppRoot.GetInstance<GameUIManager>();
        if (mainUI != null)
        {
            mgr.ShowBCTeamUI(m_burningBattle, mainUI.gameObject);
        }
        else
        {
            GameObject mainpanel = GameObject.Find("UI/Camera/Panel/burning");
            mainUI = mainpanel.GetComponent<BruningUIPanel>();
            mgr.ShowBCTeamUI(m_burningBattle, mainUI.gameObject);
        }
        
        mainUI.gameObject.SetActive(false);
    }
}
