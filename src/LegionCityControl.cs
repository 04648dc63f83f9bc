/*
 * Drives one city marker on the legion map, whose GameObject name has the city key as its first
 * character. The banner sprite and defence-streak effects are set from cached occupation data on
 * wake-up, then refreshed on a repeating timer. Countdown coroutines track the cached cooldowns,
 * and a click checks them before asking the server for the city's battle target. The reply is
 * stored in CacheData and opens the city information panel, and m_onClick locks further clicks
 * until one second after the reply.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LinKingLib;

public class LegionCityControl : MonoBehaviour
{
    private NetworkManager m_net;
    public NetworkManager Network
    {
        get
        {
            return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>());
        }
    }

    public UISprite Banner;
    public List<GameObject> Effect;
    
    private CacheData m_cache;
    private string m_key;
    private int m_time;
    private int m_atckcd;
    private int m_defnum;
    private string m_leagueName = string.Empty;
    private bool m_onClick = true;

    #region
    /// <summary>
    /// Init must run before the repeating SetCityBanner, which parses the m_key set in Init; the
    /// refresh first runs after 10 seconds, repeats every 11, and is not scheduled at all when
    /// IsUnActive is set.
    /// </summary>
    private void Awake()
    {
        m_cache = AppRoot.GetInstance<CacheData>();
        Init();
        if (!m_cache.IsUnActive)
            InvokeRepeating("SetCityBanner", 10, 11);
    }

    /// <summary>
    /// Stores the countdown value only once it has reached zero or below; positive ticks leave
    /// m_time unchanged.
    /// </summary>
    private void LabtimeChange(int value)
    {
        if (value <= 0) { m_time = value; }
    }

    /// <summary>
    /// 监听1秒方法
    /// </summary>
    public IEnumerator SencondReduce(int time, System.Action<int> updateCallBack, System.Action endCallback)
    {
        // Reports every value from time down to 0 with a one-second wait after each, then calls
        // endCallback: a time of 3 reports 3, 2, 1 and 0 and ends after four seconds, and a
        // negative start reports nothing.
        while (time >= 0)
        {
            if (updateCallBack != null) { updateCallBack(time); }
            yield return new WaitForSeconds(1);
            time--;
        }
        if (endCallback != null)
        {
            endCallback();
        }
    }
    IEnumerator AckCd(int acktime)
    {


        // m_atckcd is written only after each one-second wait, so an acktime of 3 yields 2, 1, 0,
        // and a start of 0 or less leaves m_atckcd untouched.
        while (acktime > 0)
        {

            yield return new WaitForSeconds(1);
            acktime--;
            m_atckcd = acktime;
        }
    }
    /// <summary>
    /// 刷新城池旗帜和守城成功次数特效
    /// </summary>
    public void SetCityBanner()
    {
        // m_key must be numeric, otherwise int.Parse throws.
        int key = int.Parse(m_key);
        if (m_cache.Oplname != null)
        {
            if (m_cache.Oplname.ContainsKey(key))
            {
                m_defnum = m_cache.Oplname[key].def_suc_count;
                m_leagueName = m_cache.Oplname[key].op_lname;
                // At most one effect is lit: 20 or more lights Effect[2], 10 to 19 Effect[1], 5 to
                // 9 Effect[0], and fewer lights none, so 12 defences shows Effect[1]; Effect needs
                // at least three entries.
                if (m_defnum >= 20)
                {
                    Effect[0].SetActive(false);
                    Effect[1].SetActive(false);
                    Effect[2].SetActive(true);
                }
                else if (m_defnum >= 10)
                {
                    Effect[0].SetActive(false);
                    Effect[2].SetActive(false);
                    Effect[1].SetActive(true);
                }
                else if (m_defnum >= 5)
                {
                    Effect[1].SetActive(false);
                    Effect[2].SetActive(false);
                    Effect[0].SetActive(true);
                }
                else
                {
                    Effect[0].SetActive(false);
                    Effect[1].SetActive(false);
                    Effect[2].SetActive(false);
                }
            }
            // If the key is absent from Oplname, m_leagueName keeps its earlier value and the
            // banner follows the last owner seen; the player's legion, no owner and another legion
            // each map to their own sprite.
            if (m_leagueName == PlayerData.RoleData.league_name)
            {
                Banner.spriteName = "City06";
            }
            else if (m_leagueName == string.Empty)
            {
                Banner.spriteName = "City05";
            }
            else
            {
                Banner.spriteName = "City04";
            }
        }else
        {
            Banner.spriteName = "City05";
        }
    }

    public void Init()
    {
        CacheData m_cache = AppRoot.GetInstance<CacheData>();
        // Only one countdown is started: the LastCd one when LastCd is positive, otherwise the
        // AtckCD one.
        if (m_cache.LastCd > 0)
        { StartCoroutine(SencondReduce(m_cache.LastCd, LabtimeChange, null)); }
        else
        { StartCoroutine(AckCd(m_cache.AtckCD)); }

        m_key = gameObject.name.Substring(0, 1);
        int defsum = 0;

        if (m_cache.LegionDefnum.ContainsKey(int.Parse(m_key)))
        {
            defsum = m_cache.LegionDefnum[int.Parse(m_key)];
        }
        if (m_cache.OccupiedData != null)
        {
            // OccupiedData is indexed by the string key, so it must contain this city; effects
            // apply only to an occupied city, and the three lighting branches turn one effect on
            // without turning the others off.
            if (m_cache.OccupiedData[m_key].occupied_league != string.Empty)
            {
                if (defsum >= 20)
                {
                    Effect[2].SetActive(true);
                }
                else if (defsum >= 10)
                {
                    Effect[1].SetActive(true);
                }
                else if (defsum >= 5)
                {
                    Effect[0].SetActive(true);
                }
                else
                {
                    Effect[0].SetActive(false);
                    Effect[1].SetActive(false);
                    Effect[2].SetActive(false);
                }
            }
            string leagueName = m_cache.OccupiedData[m_key].occupied_league;
            if (leagueName == PlayerData.RoleData.league_name)
            {
                Banner.spriteName = "City06";
            }
            else if (leagueName == string.Empty)
            {
                Banner.spriteName = "City05";
            }
            else
            {
                Banner.spriteName = "City04";
            }
        }
        else
        {
            Banner.spriteName = "City05";
        }
    }

    public void OnCityClick()
    {
        GameUIManager gameUI = AppRoot.GetInstance<GameUIManager>();
        if (m_onClick == true)
        {
            m_onClick = false;
            // The LastCd-driven m_time is checked before the attack countdown m_atckcd.
            if (m_time > 0)
            {
                gameUI.ShowWord("" + LocalizationManager.Instance.GATData.Get("LegionCityControl.cs_0") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
            }
            else
            {
                // A request is sent only when the attack countdown has run out; otherwise the lock
                // is released at once so the player can click again.
                if (m_atckcd <= 0)
                {
                    m_key = gameObject.name.Substring(0, 1);
                    StartCoroutine(Network.GetBattleTargetinfo(m_key, BattleTarGetInfo));
                }
                else
                {
                    m_onClick = true;
                    gameUI.ShowWord("" + LocalizationManager.Instance.GATData.Get("LegionCityControl.cs_1") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                }
            }
        }
    }

    public void BattleTarGetInfo(BattleTarGetInfo battleTarGetInfo)
    {
        CacheData cacheData = AppRoot.GetInstance<CacheData>();

        // Without a formation nothing is cached or shown, but the click lock is still released a
        // second later.
        if (battleTarGetInfo.formation != null)
        {
            cacheData.TargetFormation = battleTarGetInfo.formation.targetFormation;
            if (battleTarGetInfo.general_info != null)
            {
                cacheData.Generalinfo = battleTarGetInfo.general_info;
            }
            cacheData.TargetGenerals = battleTarGetInfo.formation.targetGenerals;
            cacheData.Role = battleTarGetInfo.formation.role;

            if(battleTarGetInfo.formation.build_levels != null)
            {
                // Each entry overwrites BubuildLevels, so only the value of the last enumerated
                // entry remains.
                foreach (var kvp in battleTarGetInfo.formation.build_levels)
                {
                    cacheData.BubuildLevels = kvp.Value;
                }
            }

            GameUIManager gameUI = AppRoot.GetInstance<GameUIManager>();
            // The full GameObject name is passed on, and LegionCity.Show reads its first character
            // as the city key.
            gameUI.ShowCityInformation(battleTarGetInfo.formation.targetGenerals, battleTarGetInfo.general_info, battleTarGetInfo.occupiedData, gameObject.name, battleTarGetInfo.formation.role, int.Parse(m_key));
        }
        StartCoroutine(WaitClick());
    }

    private IEnumerator WaitClick()
    {
        yield return new WaitForSeconds(1);
        m_onClick = true;
    }

    #endregion
}
