/*
 * Cumulative sign-in popup with seven day cards. Show first sets each card's status markers from
 * fetch_info and the RedPointManager sign flag, then hands each config entry and the shared reward
 * table to a card. Clicking a card's claim button requests that card's reward over the network.
 * The response is applied to PlayerData, the sign flag is cleared, the rewards are shown and the
 * panel closes through OnClose, which also brings back the main UI.
 */
using UnityEngine;
using ProtoBuf;
using System.Collections.Generic;

public class SignAccumulateManager : PopUIPanel
{

    private NetworkManager m_net;

    /// <summary>
    /// Needs at least seven cards, since ShowBrt reads indexes 0 to 6 directly.
    /// </summary>
    public SignAccumulateConctroll[] SevenDays;


    public void Show(BussinessInfoRes obj)
    {

        int i = 0;
        ShowBrt(obj);
        // Cards are filled one per entry, in the order the config collection enumerates, so there
        // must not be more entries than cards.
        foreach (var item in obj.config)
        {

            SevenDays[i].Show(item.Value, obj.rewards);
            i++;
        }


    }

    void ShowBrt(BussinessInfoRes buss)
    {
        RedPointManager red = AppRoot.GetInstance<RedPointManager>();
        SignAccumulateConctroll day3 = SevenDays[0];
        SignAccumulateConctroll day4 = SevenDays[1];
        SignAccumulateConctroll day5 = SevenDays[2];
        SignAccumulateConctroll day6 = SevenDays[3];
        SignAccumulateConctroll day7 = SevenDays[4];
        SignAccumulateConctroll day8 = SevenDays[5];
        SignAccumulateConctroll day9 = SevenDays[6];

        // Each card's Brt array needs three markers. With no fetch info, card 0 gets Brt[0] and
        // the rest get Brt[1].
        if (buss.fetch_info == null)
        {
            day3.Brt[0].SetActive(true);
            day4.Brt[1].SetActive(true);
            day5.Brt[1].SetActive(true);
            day6.Brt[1].SetActive(true);
            day7.Brt[1].SetActive(true);
            day8.Brt[1].SetActive(true);
            day9.Brt[1].SetActive(true);

        }
        else { 
        Dictionary<string,int> fetch = buss.fetch_info;

        // Branches are checked from 1 up, and the first value n found in fetch_info wins, but only
        // while IsCanSign is true. Cards before n get Brt[2], card n gets Brt[0] and the rest get
        // Brt[1]. Example: a value of 3 gives cards 0 to 2 Brt[2], card 3 Brt[0] and cards 4 to 6
        // Brt[1]. If no branch matches, no marker is switched on; markers are never switched off
        // here.
        if (fetch.ContainsValue(1) && red.IsCanSign)
        {
            day3.Brt[2].SetActive(true);
            day4.Brt[0].SetActive(true);
            day5.Brt[1].SetActive(true);
            day6.Brt[1].SetActive(true);
            day7.Brt[1].SetActive(true);
            day8.Brt[1].SetActive(true);
            day9.Brt[1].SetActive(true);

        }
        else if (fetch.ContainsValue(2) && red.IsCanSign)
        {

            day3.Brt[2].SetActive(true);
            day4.Brt[2].SetActive(true);
            day5.Brt[0].SetActive(true);
            day6.Brt[1].SetActive(true);
            day7.Brt[1].SetActive(true);
            day8.Brt[1].SetActive(true);
            day9.Brt[1].SetActive(true);
        }
        else if (fetch.ContainsValue(3) && red.IsCanSign)
        {


            day3.Brt[2].SetActive(true);
            day4.Brt[2].SetActive(true);
            day5.Brt[2].SetActive(true);
            day6.Brt[0].SetActive(true);
            day7.Brt[1].SetActive(true);
            day8.Brt[1].SetActive(true);
            day9.Brt[1].SetActive(true);
        }
        else if (fetch.ContainsValue(4) && red.IsCanSign)
        {

            day3.Brt[2].SetActive(true);
            day4.Brt[2].SetActive(true);
            day5.Brt[2].SetActive(true);
            day6.Brt[2].SetActive(true);
            day7.Brt[0].SetActive(true);
            day8.Brt[1].SetActive(true);
            day9.Brt[1].SetActive(true);
        }
        else if (fetch.ContainsValue(5) && red.IsCanSign)
        {

            day3.Brt[2].SetActive(true);
            day4.Brt[2].SetActive(true);
            day5.Brt[2].SetActive(true);
            day6.Brt[2].SetActive(true);
            day7.Brt[2].SetActive(true);
            day8.Brt[0].SetActive(true);
            day9.Brt[1].SetActive(true);
        }
        else if (fetch.ContainsValue(6) && red.IsCanSign)
        {

            day3.Brt[2].SetActive(true);
            day4.Brt[2].SetActive(true);
            day5.Brt[2].SetActive(true);
            day6.Brt[2].SetActive(true);
            day7.Brt[2].SetActive(true);
            day8.Brt[2].SetActive(true);
            day9.Brt[0].SetActive(true);
        }

        }
    }

    internal override void Awake()
    {
        // Caches the network manager that OnClickLingqu uses to send the reward request.
        m_net = AppRoot.GetInstance<NetworkManager>();
        base.Awake();
    }

    protected override void OnClose()
    {
        ShowMainUI();
        base.OnClose();

    }

    /// <summary>
    /// Public entry to the protected OnClose for UI callbacks.
    /// </summary>
    public void BrtClose()
    {
        OnClose();
    }

    public void OnClickLingqu(GameObject sender)
    {
        Debug.Log("OnClickLingqu");
        // The button must sit two levels below the card object. The card's stored config supplies
        // the business id sent with the request.
        string CrBussinessNo = sender.transform.parent.parent.GetComponent<SignAccumulateConctroll>().M_BussinessInfoConfig.bussiness_id.ToString();

        // Runs the request as a coroutine that calls OnGetBussinessRewardRes with the response;
        // the 8 is passed through as it is.
        StartCoroutine(m_net.GetBussinessReward(CrBussinessNo, 8, OnGetBussinessRewardRes));
        
    }

    void OnGetBussinessRewardRes(GetBussinessRewardRes obj)
    {
        // Reward only collects the positive currency amounts, and is read only to decide whether
        // to show the popup.
        Dictionary<string, int> Reward = new Dictionary<string, int>();
       
        int Gold = 0;
        int Wine = 0;
        int Ingot = 0;

        if (obj.reward.gold > 0) {

            Gold = obj.reward.gold;

            Reward.Add("5500003", Gold);
        }
        if (obj.reward.wine > 0) {
           
           Wine = obj.reward.wine;

            Reward.Add("5500002", Wine);
        }
        if (obj.reward.gold2 > 0)
        {

                Ingot = obj.reward.gold2;

                Reward.Add("5500001", Ingot);
        } 
        // The amounts are negated into a PlayerCost, so PlayerData.Cost receives the rewards as
        // negative costs. Wine goes into the Food field.
        PlayerCost cost = new PlayerCost();

        cost.Gold = -Gold;
        cost.Food = -Wine;
        cost.Ingot = -Ingot;
        PlayerData.Cost(cost);

        if (obj.reward.items != null) {
            foreach (var item in obj.reward.items)
            {
                // Items the player already holds, matched by b_index, have their count passed to
                // PropCountChangeTo; others are added as new props.
                var prop = PlayerData.GetPropByIndex(item.b_index);
                if (prop == null)
                {
                    PlayerData.AddProp(item);
                    
                }
                else
                {
                    PlayerData.PropCountChangeTo(prop, item.item_count);
                }
            }
        }

        RedPointManager red = AppRoot.GetInstance<RedPointManager>();
        // Clears the sign flag, so a later ShowBrt with fetch info switches on no markers until
        // the flag is set again.
        red.IsCanSign = false;

        GameUIManager Show = AppRoot.GetInstance<GameUIManager>();
        // The popup shows when any currency or at least one item was granted.
        if (Reward.Count > 0)
        {
            Show.ShowManyItem(obj.reward, null);
        }else if (obj.reward.items != null && obj.reward.items.Count > 0)
        {
            Show.ShowManyItem(obj.reward, null);
        }

        OnClose();
    }

}
