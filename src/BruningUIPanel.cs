/*
 * Main overlay for the map screen. Show finds the map component and the UI camera and points the
 * anchors of Obj's children at that camera. ResetMap allows a single reset, only while resetCount
 * is 0 and only after a confirmation. ReSet rewinds progress locally before asking the server; the
 * response then fetches the opponent again and passes it to the map's GetBurningBattleInfoRes to
 * repaint.
 */
using UnityEngine;
using SerData;
using GameData;
using LitJson;
public class BruningUIPanel : SUIMaskPanel
{
    public BcMapField MapField;
    public UILabel ResetCount;
    public GameObject Obj;
    public Camera cam;
    public GameObject Effect;
    public void Show()
    {
        var mapObj = GameObject.Find("bg/Map");
        MapField = mapObj.GetComponent<BcMapField>();
        GameObject UIObj = GameObject.Find("UI/Camera");
        cam = UIObj.GetComponent<Camera>();

        // Starts at 1, so child 0 is not re-anchored; every other child must have a UIAnchor.
        for (int i = 1; i < Obj.transform.childCount; ++i)
        {
            GameObject oo = Obj.transform.GetChild(i).gameObject;
            oo.GetComponent<UIAnchor>().uiCamera = cam;
        }
    }

    public void ShowTip()
    {
        GameUIManager mgr = AppRoot.GetInstance<GameUIManager>();
        mgr.ShowBruningRule();
    }
    public void ResetMap()
    {
        BurningInfo bi = AppRoot.GetInstance<BattleManager>().BurningInfo;
        if (bi != null)
        {
            // Missing progress data is treated the same as having no reset left.
            if (bi.resetCount == 0)
            {
                AppRoot.GetInstance<GameUIManager>().ShowConfirm(""+ LocalizationManager.Instance.GATData.Get("BruningUIPanel.cs_0") + "", ReSet, Cancel);

            }
            else
            {
                AppRoot.GetInstance<GameUIManager>().ShowWord("リセット回数が足りませんので操作できません");
            }
        }
        else
        {
            AppRoot.GetInstance<GameUIManager>().ShowWord("リセット回数が足りませんので操作できません");
        }
    }
    void Cancel()
    {

    }
    void ReSet()
    {
        BurningInfo bi = AppRoot.GetInstance<BattleManager>().BurningInfo;
        // Rewinds local state before the request: stage 1, reset marked as used, and rewards
        // cleared with fetch_info set to null. That makes SetNodeAndBox take its no-rewards branch
        // and open only the first town.
        bi.index = 1;
        bi.resetCount = 1;
        if (bi.selfInfo != null)
        {
            bi.selfInfo.Clear();
        }
        if (bi.fetch_info != null)
        {
            bi.fetch_info.Clear();
        }
        bi.fetch_info = null;
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(net.ResetBurning(RetBurning));
    }

    public void StageShow()
    {
        AppRoot.GetInstance<GameUIManager>().ShowStageWait();
    }

    internal void OnCloseBtnClick()
    {
        GameManager.LoadLevel("Game_Town2", true, false);
    }

    private void RetBurning(GameResponseBase obj)
    {
        AppRoot.GetInstance<GameUIManager>().ShowWord("" + LocalizationManager.Instance.GATData.Get("BruningUIPanel.cs_3") + "");
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        // Requires Show to have set MapField; the fetched opponent goes straight to the map's
        // repaint callback.
        StartCoroutine(net.GetBurningBattleInfo(MapField.GetBurningBattleInfoRes));
    }
}
