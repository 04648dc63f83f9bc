using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The thieves' map: each slot of Thiefs is one thief, named by the id of his stage, at the
/// position of its index. Choosing one opens his details (StolenTreasureWar), where he can be
/// attacked. The slot's label holds the thief's name, its sprite his picture; the sprites of
/// its "reward" children are the items he carries.
/// </summary>
public class StolenTreasureMain : PopUIPanel
{
    public GameObject[] Thiefs;

    protected override void OnStart()
    {
        base.OnStart();
        Show();
    }

    public void Show()
    {
        for (int i = 0; i < Thiefs.Length; i++)
        {
            int id;
            Thiefs[i].SetActive(int.TryParse(Thiefs[i].name, out id));
            var msg = Thiefs[i].GetComponent<UIButtonMessage>();
            if (msg == null) msg = Thiefs[i].AddComponent<UIButtonMessage>();
            msg.target = gameObject;
            msg.functionName = "OnThiefClick";
        }
    }

    public void OnThiefClick(GameObject sender)
    {
        int id;
        if (!int.TryParse(sender.name, out id))
        {
            return;
        }
        int pos = System.Array.IndexOf(Thiefs, sender);
        var label = sender.GetComponentInChildren<UILabel>();
        var icon = sender.GetComponent<UISprite>();
        var rewards = new List<string>();
        var reward = sender.transform.Find("reward");
        if (reward != null)
        {
            foreach (var sp in reward.GetComponentsInChildren<UISprite>())
            {
                rewards.Add(sp.spriteName);
            }
        }
        Gui.ShowStolenWar(label != null ? label.text : sender.name, icon != null ? icon.spriteName : string.Empty, id, pos, rewards);
    }

    public void OnCloseClick()
    {
        Close();
        ShowMainUI();
    }
}
