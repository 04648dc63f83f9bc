/*
 * Popup for one opponent node. Show fills the labels and keeps the map object that SetHeros and
 * OnAttackClick rely on, so Show must run first. SetHeros asks that map for the current battle
 * info and adds one HeroControl per hero to the grid, marking each alive or dead. The attack
 * button closes the popup and sends OnClickShowAttUI to the map.
 */
using System.Collections.Generic;
using UnityEngine;
using GameData;
using SerData;

public class BcNodeUI : PopUIPanel
{
    public UILabel LabID;
    public UILabel LabName;
    public UILabel LabJuntuan;
    public UILabel LabPower;
    public UISprite RoleImg;
    public UIGrid Grid;
    public ENameConfig FirstName;
    public ENameConfig SecondName;
    public GameObject HeroControlPre;
    public GameObject SendMsgObj;





    public void Show(string id, string name ,string juntuan,string power,int role,string uid,GameObject sendObj)
    {
        LabName.text = name;
        LabID.text = "" + LocalizationManager.Instance.GATData.Get("BcNodeUI.cs_0") + ": " + id + "/15";
        LabJuntuan.text = juntuan;
        LabPower.text = power;
        // The portrait sprite is derived from the role number, e.g. role 2 gives "11020".
        RoleImg.spriteName = (11000 + role * 10).ToString();
        SendMsgObj = sendObj;

    }

    public void SetHeros(List<RedHeroData> redHeros)
    {

        
        BcMapField NodeCpn = SendMsgObj.GetComponent<BcMapField>();
        BurningBattleInfo BurningBattleList = NodeCpn.GetBurningBattle();
        foreach (var heroData in redHeros)
        {
            GameObject posDetailHero = GameObject.Instantiate(HeroControlPre) as GameObject;
            posDetailHero.transform.parent = Grid.transform;
            posDetailHero.transform.localScale = Vector3.one;
            posDetailHero.transform.localPosition = new Vector3(0, 0, -1);
            // The grid is repositioned after each hero is added, so the layout stays current as
            // the loop goes.
            Grid.Reposition();
            var heroControl = posDetailHero.GetComponent<HeroControl>();
            heroControl.Data = heroData;
            heroControl.SetDead(true);
            var typeID = heroData.Data.GeneralID;
            var ids = typeID.ToString();
            // Same rule as BcMapField's power sum: a hero is alive when targetInfo is null or
            // contains its GeneralID, and stays dead otherwise.
            if (BurningBattleList.targetInfo != null)
            {
                if (BurningBattleList.targetInfo.ContainsKey(ids))
                {

                    heroControl.SetDead(false);

                }
            }
            else
            {
                heroControl.SetDead(false);
            }

        }
        
    }
    public void OnAttackClick()
    {
        OnClose();
        SendMsgObj.SendMessage("OnClickShowAttUI");
    }
}
