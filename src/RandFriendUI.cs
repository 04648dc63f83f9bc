using UnityEngine;

/// <summary>
/// One player offered as a new friend (the random list and the search result): name, level,
/// power and icon, and a button that sends the friend request.
/// </summary>
public class RandFriendUI : FriendUIControl
{
    public UILabel LabName;
    public UILabel LabLv;
    public UILabel LabPower;
    public UISprite SprIcon;
    public GameObject BtnAdd;

    public void SetRandFriend(string name, int level, int power, string uid, int sex, int godId)
    {
        Uid = uid;
        LabName.text = name;
        if (LabLv != null)
        {
            LabLv.text = level.ToString();
        }
        if (LabPower != null)
        {
            LabPower.text = power.ToString();
        }
        if (SprIcon != null)
        {
            SprIcon.spriteName = (4999000 + sex) + (godId != 0 ? "_" : string.Empty);
        }
        if (BtnAdd != null)
        {
            BtnAdd.SetActive(true);
        }
    }

    /// <summary>
    /// The button hides at once so the request goes only once; the uid joins the cached friend
    /// list when the server accepts.
    /// </summary>
    public void OnAddBtnClick()
    {
        if (string.IsNullOrEmpty(Uid))
        {
            return;
        }
        if (BtnAdd != null)
        {
            BtnAdd.SetActive(false);
        }
        var net = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(net.AddFriend(Uid, OnAddSuccess));
    }

    private void OnAddSuccess(GameResponseBase obj)
    {
        var cache = AppRoot.GetInstance<CacheData>();
        if (cache.FriendUidDatas != null && cache.FriendUidDatas.list != null && !cache.FriendUidDatas.list.Contains(Uid))
        {
            cache.FriendUidDatas.list.Add(Uid);
        }
        AppRoot.GetInstance<GameUIManager>().ShowWord(LocalizationManager.Instance.GATData.Get("RandFriendUI.cs_0"));
    }
}
