/*
 * One row of a friend energy list. SetEnergyData stores the friend id, the grid and the owning
 * panel, and the click requests energy from the server. On a response with state 0, the row raises
 * local energy, shows a message, destroys itself, drops the friend's energy entry and asks the
 * panel to recheck its red point.
 */
using UnityEngine;

public class EnergyListUI : MonoBehaviour
{
    string uid;
    UIGrid grid;

    public UILabel namelab;
    public UISprite Icon;

    public FriendFindPanel M_FFP = null;
    public void SetEnergyData(string name, string id, UIGrid gid, FriendFindPanel FFP,int sex)
    {
        uid = id;
        namelab.text = name;
        grid = gid;
        M_FFP = FFP;
        Icon.spriteName = "499900" + sex;
    }

    void OnGetEnergyClick()
    {
        NetworkManager netMgr = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(netMgr.GetEnergy(uid, AddEnergy));
    }

    void AddEnergy(GetEnergy obj)
    {
        if (obj.state == 0)
        {
            // The local count always rises by 2, while the message shows obj.energy from the
            // response.
            PlayerData.RoleData.energy += 2;
            GameUIManager guiMgr = AppRoot.GetInstance<GameUIManager>();

            guiMgr.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("EnergyListUI.cs_0") + string.Empty + obj.energy + string.Empty + LocalizationManager.Instance.GATData.Get("EnergyListUI.cs_1") + string.Empty);
            Destroy(gameObject);
            grid.Reposition();
            PlayerData.RemoveFriendEnergy(uid);

            M_FFP.Check_sprRedPoint();
        }
    }
}
