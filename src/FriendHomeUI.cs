/*
 * Fills a friend's home screen from a FriendHomeRes: name, tokens, portrait by sex, level, VIP
 * level and a description scaled to the name's length. Every frame, Update rewrites the remaining
 * help count from GameManager.FriendInfo. The back button returns to the player's own home.
 */
using UnityEngine;

public class FriendHomeUI : GamePanel
{
    public UISprite SpPic;
    public UILabel LbName;
    public UILabel LbVip;
    public UILabel Token;
    public UILabel LbiLv;
    public UISprite SpExp;
    public UILabel LbDes;
    public UILabel LbCount;
    public UISprite Spr_pvpName;
    public GameObject BuildingName;
    public UIImageLabel VipLv;

    /// <summary>
    /// Remaining helps are HelpMax minus helpCount; for example, 20 - 7 shows 13.
    /// </summary>
    const int HelpMax = 20;



    public void ShowPanel(FriendHomeRes data)
    {
		IconOpenFriend icofo=BuildingName.GetComponent<IconOpenFriend>();

        LbName.text = data.role.r_name;
        Token.text = ""+LocalizationManager.Instance.GATData.Get("FriendHomeUI.cs_0")+"："+data.role.tokens.ToString();
        SpPic.spriteName = "499900" + data.role.sex;
        LbiLv.text = data.role.level.ToString();
		// The IconOpenFriend on BuildingName receives the friend's level.
		icofo.Open(data.role.level);
        SpExp.fillAmount = 1;

        int length = data.role.r_name.Length;
        // Name length picks the description scale: 7 or more gives 16, exactly 6 gives 18 and
        // exactly 5 gives 20. Shorter names keep whatever scale the label already has.
        if (length >= 7)
        {
            LbDes.gameObject.transform.localScale = new Vector3(16, 16, 0);
        }
        else if (length >= 6)
        {
            LbDes.gameObject.transform.localScale = new Vector3(18, 18, 0);
        }
        else if (length >= 5)
        {
            LbDes.gameObject.transform.localScale = new Vector3(20, 20, 0);
        }
        LbDes.text = string.Format(Local.Get("fh_des"), data.role.r_name);
        this.VipLv.Text =data.role.vip_level.ToString();

        int lvl = data.role.level;
        // The PVP label is greyed unless the friend's level reaches OpenLevel in building config
        // 110001.
        BuildingOpenConfigItem cfg = ConfigManager.GetConfig<BuildingOpenConfigItem>(110001);
        if (lvl >= cfg.OpenLevel)
        {
            Spr_pvpName.Greyed = false;
        }
        else
        {
            Spr_pvpName.Greyed = true;
        }
    }



    void Update()
    {
        // Skipped while FriendInfo is null, so the label keeps its last text.
        FriendHomeRes data = GameManager.FriendInfo;
        if (data != null)
        {
            LbCount.text = "フレンドのお手伝いできる残り回数：[7fff00] " + (HelpMax - data.helpCount);
        }
    }

    void OnBackBtnClick(GameObject sender)
    {
        GameManager.EnterHome(true);
    }
}
