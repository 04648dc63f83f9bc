/*
 * Lists the player's available heroes in a grid of three-slot rows and turns a click into the hero
 * shown on the EmployUI passed to SetEui. Init builds the rows, and each row reports clicks back
 * through the SetActive message. SetActive toggles battle states and then closes the panel through
 * OnClose, while BrtBack performs the same hand-over when leaving by the back path. Both exits
 * unregister the hero previously on eUI and register the new one through NetworkManager
 * coroutines.
 */
using UnityEngine;
using GameData;
using System.Collections.Generic;


public class EmployRoleUI : SUIMaskPanel
{
    public GameObject employList;

    public UIGrid grid;

    /// <summary>
    /// Row and slot whose hero this panel last switched to State 2. SetActive reads them to undo
    /// that change, and both exit paths read them to decide what eUI shows.
    /// </summary>
    private EmployListUI backupElui;
    private int backupIndex;
    private bool bFirstClick = true;
    public EmployUI eUI;

    /// <summary>
    /// Row and slot holding eUI's current hero, recorded while Init builds the rows.
    /// </summary>
    private EmployListUI EuiHeroData;
    private int EuiHeroIndex;
    public GameObject Prarent;
    //初始化EmployRoleUI的参数
    public void SetEui(EmployUI ui)
    {
        eUI = ui;
        Init();
    }

    /// <summary>
    /// Skips the player's own hero and heroes already in State 2. The rest fill rows left to right,
    /// and a new row is created whenever count is back at 0.
    /// </summary>
    void Init()
    {
        int maxRow = 5;
        int count = 0;
        EmployListUI elui = null;
        RedHeroData[] hds = PlayerData.RedHeros;
        if (hds != null)
        {
            List<int> lst = LocalStoreData.STeam.GetTeam();
            foreach (var hd in hds)
            {
                int state = hd.BattleData.State;
                if (state != 2 && !hd.IsPlayer)
                {
                    
                    {
                        if (count == 0)
                        {
                            elui = CreateRole();
                            elui.SetSendMessageObj(gameObject);
                            elui.SetEmployData(hd, null, null);
                            count += 1;
                        }
                        else if (count == 1)
                        {

                            elui.SetEmployData(null, hd, null);
                            count += 1;
                        }
                        else if (count == 2)
                        {

                            elui.SetEmployData(null, null, hd);
                            count = 0;
                        }
                        //这一句没有什么作用，只是为了记录之前显示的英雄，避免每次拖拽出来都指向第一行的第一个英雄
                        if (hd == eUI.hd)
                        {
                            EuiHeroData = elui;
                            // count has already moved past the slot just filled, so it equals that
                            // slot's number, except after the third slot where it wrapped to 0.
                            // The hero placed third in a row therefore gets index 3.
                            EuiHeroIndex = count == 0 ? 3 : count;
                        }
                    }
                }
            }
        }
    }

    EmployListUI CreateRole()
    {
        GameObject go = Instantiate(employList) as GameObject;
        go.transform.parent = grid.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.one;
        // Reposition lays the new row out among the grid's other children.
        grid.Reposition();
        return go.GetComponent<EmployListUI>();
    }

    /// <summary>
    /// Performs the same hand-over to eUI as OnClose, but clears the grid rows at once and returns
    /// to the FriendFindPanel on Prarent instead of destroying this panel.
    /// </summary>
    public void BrtBack()
    {
        if (backupElui != null)
        {
            RedHeroData hd = backupElui.GetData();
            
            if (hd.BattleData.State == 2)
            {
                NetworkManager nm = AppRoot.GetInstance<NetworkManager>();
                //检查是否当前显示数据的GeneralID与所选中的GeneralID相同
                //如果相同则不需要(NetworkManager.UnRegisterServer)
                if (eUI.hd != null && eUI.hd.BattleData != null&&eUI.hd.BattleData.GeneralID != 0 && eUI.hd != hd)
                {
                    // The hero leaving eUI drops back to State 0 before its unregister request
                    // starts.
                    eUI.hd.BattleData.State = 0;
                    StartCoroutine(nm.UnRegisterEmploy(UnRegisterOk, eUI.hd.BattleData.GeneralID.ToString()));
                }
                eUI.SetData(hd.ModelData.ID, 0, 0, hd);
                eUI.SetImgActive(true);
                StartCoroutine(nm.RegisterEmploy(OnRegisterOK, hd.BattleData.GeneralID.ToString()));

            }
            else
            {
                eUI.SetImgActive(false);
                eUI.hd = null;
            }
        }
        // Children are removed from the last index down, so each removal leaves the indices still
        // to visit unchanged.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            Transform tran = grid.transform.GetChild(i);
            DestroyImmediate(tran.gameObject);
        }
        Prarent.GetComponent<FriendFindPanel>().OnBackClick();
    }

    /// <summary>
    /// Called by SetActive after a new pick. If the picked hero ended in State 2 it replaces eUI's
    /// hero; otherwise eUI's image is hidden and its hero cleared.
    /// </summary>
    void OnClose()
    {
        if (backupElui != null)
        {
            RedHeroData hd = backupElui.GetData();
            
            if (hd.BattleData.State == 2)
            {
                NetworkManager nm = AppRoot.GetInstance<NetworkManager>();
                //检查是否当前显示数据的GeneralID与所选中的GeneralID相同
                //如果相同则不需要(NetworkManager.UnRegisterServer)
                if (eUI.hd != null && eUI.hd.BattleData != null&&eUI.hd.BattleData.GeneralID != 0 && eUI.hd != hd)
                {
                    eUI.hd.BattleData.State = 0;
                    StartCoroutine(nm.UnRegisterEmploy(UnRegisterOk, eUI.hd.BattleData.GeneralID.ToString()));
                }
                eUI.SetData(hd.ModelData.ID, 0, 0, hd);
                eUI.SetImgActive(true);
                StartCoroutine(nm.RegisterEmploy(OnRegisterOK, hd.BattleData.GeneralID.ToString()));
                
            }
            else
            {
                eUI.SetImgActive(false);
                eUI.hd = null;
            }
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Passed as completion callbacks to the register and unregister coroutines; they do nothing
    /// with the response.
    /// </summary>
    void UnRegisterOk(GameResponseBase grb)
    {
    }

    void OnRegisterOK(GameResponseBase grb)
    {
    }

    /// <summary>
    /// Runs when a row sends its SetActive message, and a click on a hero already in State 2 is
    /// ignored. The previous pick is toggled back first. A different slot is then toggled to State
    /// 2, remembered, and the panel closes; otherwise the remembered pick is cleared.
    /// </summary>
    void SetActive(EmployListUI elui)
    {
        RedHeroData hd = elui.GetData();
        if (hd.BattleData.State == 2)
            return;
        if (backupElui != null)
        {
            backupElui.SetData(backupIndex);
        }
        if (backupElui != elui || backupIndex != elui.select)
        {
            elui.SetData(elui.select);
            backupElui = elui;
            backupIndex = elui.select;
            OnClose();
        }
        else
        {
            backupElui = null;
        }
    }
}
