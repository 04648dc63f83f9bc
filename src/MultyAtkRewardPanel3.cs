using System.Collections.Generic;
using SerData;
using UnityEngine;

/// <summary>
/// The result of a sweep made from the hero piece screen (GetHeroPiece): gold, wine and exp won,
/// the items with their counts, and the sweep tickets left. "Again" sweeps the same stage once
/// more, "return" goes back to the stage list.
/// </summary>
public class MultyAtkRewardPanel3 : MonoBehaviour
{
    public UILabel LbGold;
    public UILabel LbWine;
    public UILabel LbExp;
    public UILabel LbSweepCount;
    public List<PropUIData> Props = new List<PropUIData>();

    public void Show(BattleRewardRes res, RewardOldData olddata, int addexp, MapPassUI mUI)
    {
        LbGold.text = res.gold.ToString();
        LbWine.text = res.food.ToString();
        LbExp.text = addexp.ToString();
        LbSweepCount.text = PlayerData.GetCountByCfgID("5600099").ToString();
        var items = res.items;
        for (int i = 0; i < Props.Count; i++)
        {
            if (items != null && i < items.Count && items[i] != null)
            {
                Props[i].transform.parent.gameObject.SetActive(true);
                int count = res.itemsCount != null && i < res.itemsCount.Count ? res.itemsCount[i] : items[i].item_count;
                PropGridHelp.ShowIcon(Props[i], new GameData.BagPropData(items[i]), count, res.multiple);
            }
            else
            {
                PropGridHelp.HideGrid(Props[i]);
            }
        }
    }

    private GetHeroPiece Owner
    {
        get
        {
            var t = transform.parent;
            while (t != null)
            {
                var owner = t.GetComponent<GetHeroPiece>();
                if (owner != null)
                {
                    return owner;
                }
                t = t.parent;
            }
            return null;
        }
    }

    public void OnAgainClick()
    {
        var owner = Owner;
        if (owner != null)
        {
            owner.OnSaodangClick();
        }
    }

    public void OnReturnClick()
    {
        var owner = Owner;
        if (owner != null)
        {
            owner.OnClickReturn(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
