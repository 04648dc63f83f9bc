/*
 * Drives one employment slot in a friend UI. SetEmployUI stores the object that receives click
 * messages. SetData fills the slot from a hero record and picks which claim button to show. The
 * hero record, use count and gold from SetData are kept in fields and read later by
 * OnRemoveHeroClick and GetMoney, so SetData must run before those handlers. Removing a hero first
 * collects the commission when the count is positive, then clears the slot and unregisters it.
 */
using GameData;
using UnityEngine;

public class EmployUI : FriendUIControl
{
    public GameObject activeUI;
    public GameObject noactiveUI;
    public UILabel goldText;
    public UILabel countText;
    public UISprite imgSp;
    public GameObject SelectFrame;
    public GameObject btnGet1;
    public GameObject btnGet2;
    public UISprite Frame;
    public UILabel lv;

    public GameObject[] Stars;

    /// <summary>
    /// useCount and getGold cache the count and gold passed to SetData: OnRemoveHeroClick tests
    /// useCount and GetMoney charges getGold.
    /// </summary>
    private int useCount;
    private int getGold;
    public RedHeroData hd = null;

    GameObject SendMsgObj;

    public void OnImgBtnClick()
    {
        GameUIManager gameUiMgr = AppRoot.GetInstance <GameUIManager>();
        gameUiMgr.ShowHeroList(this);
        // SendMsgObj is set only by SetEmployUI, so that call must come before this click.
        SendMsgObj.SendMessage("OnEmployClick", gameObject, SendMessageOptions.DontRequireReceiver);
    }

    public void SetEmployUI(GameObject obj)
    {
        SendMsgObj = obj;
    }
    public void SetSelect(bool isShow)
    {
        SelectFrame.SetActive(isShow);
    }

    public void SetData(string img,int gold,int count,RedHeroData eh)
    {
        ClearRoleData();
        RedHeroBattleData rhbd = eh.BattleData;
        hd = eh;
        // A positive God_general_id selects the sprite variant named by appending an underscore,
        // so img "abc" becomes "abc_".
        if (eh.God_general_id > 0)
        {
            imgSp.spriteName = img + "_";
        }
        else
        {
            imgSp.spriteName = img;
        }
        goldText.text = gold.ToString();
        countText.text = count.ToString();
        useCount = count;
        getGold = gold;

        if (eh != null && Frame != null)
        {
            Frame.spriteName = "frame" + rhbd.Quality;
        }

        // A positive count shows btnGet1 and hides btnGet2, while zero or a negative count shows
        // btnGet2 instead.
        if (count > 0)
        {
            btnGet1.SetActive(true);
            btnGet2.SetActive(false);
        }
        else
        {
            btnGet1.SetActive(false);
            btnGet2.SetActive(true);
        }

        if (hd != null)
        {
            // StarLevel counts from one, so level 3 lights Stars[2]. ClearRoleData has already
            // hidden every star, so only this one stays visible, and the level must lie between 1
            // and Stars.Length.
            Stars[hd.BattleData.StarLevel - 1].SetActive(true);
            lv.text = hd.Data.Level.ToString();
        }
    }

    public void SetImgActive(bool isActice)
    {
        if (isActice)
        {
            activeUI.SetActive(true);
            noactiveUI.SetActive(false);
        }
        else
        {
            activeUI.SetActive(false);
            noactiveUI.SetActive(true);
        }
    }

    void ClearRoleData()
    {
        lv.text = string.Empty;
        foreach (GameObject go in Stars)
        {
            go.SetActive(false);
        }
    }

    public void OnRemoveHeroClick()
    {
        NetworkManager netMgr = AppRoot.GetInstance<NetworkManager>();
        if (useCount > 0)
        {
            // Both requests in this method report to UnRegisterOk, which ignores the response, so
            // the local changes below do not wait for the server.
            StartCoroutine(netMgr.AcquireCommission(UnRegisterOk, hd.BattleData.GeneralID.ToString()));
            btnGet2.SetActive(true);
            GameUIManager guiMgr = AppRoot.GetInstance<GameUIManager>();
            guiMgr.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("EmployUI.cs_0") + string.Empty, new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
            GetMoney();
        }

        ClearRoleData();
        SetImgActive(false);
        hd.BattleData.State = 0;
        StartCoroutine(netMgr.UnRegisterEmploy(UnRegisterOk, hd.BattleData.GeneralID.ToString()));
        Frame.spriteName = "frame1";
    }

    void GetMoney()
    {
        PlayerCost pc = new PlayerCost();
        // The cost carries the gold negated, so a getGold of 50 is passed as Gold = -50.
        pc.Gold = -getGold;
        PlayerData.Cost(pc);
        GameUIManager guiMgr = AppRoot.GetInstance<GameUIManager>();
        guiMgr.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("EmployUI.cs_1") + string.Empty + goldText.text + string.Empty + LocalizationManager.Instance.GATData.Get("EmployUI.cs_2") + string.Empty);
    }

    void UnRegisterOk(GameResponseBase grb)
    {

    }
}
