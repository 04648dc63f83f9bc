using UnityEngine;
using GameData;

/// <summary>
/// One hero cell of the bond (yuan) lists: an owned hero who is or can be bonded, or a slot
/// locked until a VIP level. Heroid is where the cell's hero sits in the list that made it.
/// </summary>
public class RoleViewYuan : MonoBehaviour
{
    public UILabel Name;
    public UILabel Lev;
    public UISprite HeroIcon;
    public UISprite HeroFrame;
    public GameObject[] Stars;
    public GameObject MaskObject;
    public GameObject VipObj;
    public UISprite Vip_Text;
    public UISprite Vip_Text2;
    public GameObject WujiangObj;

    public int Heroid;
    public YuanInfo _info;

    public void Show(YuanInfo info)
    {
        if (info == null)
        {
            ClearYuanUI();
            return;
        }
        _info = info;
        Show(info.general_id);
    }

    /// <summary>
    /// Shows the owned hero general_id; an unknown hero leaves the cell empty.
    /// </summary>
    public void Show(int general_id)
    {
        RedHeroData data = PlayerData.GetRedHero(general_id);
        if (data == null)
        {
            ClearYuanUI();
            return;
        }
        if (_info == null || _info.general_id != general_id)
        {
            _info = new YuanInfo { general_id = general_id };
        }
        SetActive(WujiangObj, true);
        SetActive(VipObj, false);
        SetActive(MaskObject, false);
        if (Name != null)
        {
            Name.text = data.ModelData.Name;
        }
        if (HeroIcon != null)
        {
            HeroIcon.gameObject.SetActive(true);
            HeroIcon.spriteName = data.God_general_id > 0 ? data.Icon + "_" : data.Icon;
        }
        if (HeroFrame != null)
        {
            HeroFrame.spriteName = "frame" + data.BattleData.Quality;
        }
        if (Lev != null)
        {
            Lev.text = data.BattleData.Level.ToString();
        }
        ShowStar((int)data.BattleData.StarLevel);
        var box = GetComponent<BoxCollider>();
        if (box != null)
        {
            box.enabled = true;
        }
    }

    /// <summary>
    /// Greys the cell out and stops clicks on it.
    /// </summary>
    public void SetMask()
    {
        SetActive(MaskObject, true);
        var box = GetComponent<BoxCollider>();
        if (box != null)
        {
            box.enabled = false;
        }
    }

    /// <summary>
    /// Shows the VIP level that opens this slot; 10 and up are drawn as VIPIcon_1 plus the last
    /// digit.
    /// </summary>
    public void SetVip(int viplev)
    {
        SetActive(WujiangObj, false);
        SetActive(VipObj, true);
        if (Vip_Text != null)
        {
            Vip_Text.spriteName = "VIPIcon_" + (viplev < 10 ? viplev : 1);
        }
        if (Vip_Text2 != null)
        {
            Vip_Text2.enabled = viplev >= 10;
            Vip_Text2.spriteName = "VIPIcon_" + viplev % 10;
        }
    }

    public void ClearYuanUI()
    {
        _info = null;
        if (Name != null)
        {
            Name.text = string.Empty;
        }
        if (Lev != null)
        {
            Lev.text = string.Empty;
        }
        if (HeroIcon != null)
        {
            HeroIcon.gameObject.SetActive(false);
        }
        SetActive(WujiangObj, false);
        SetActive(VipObj, false);
        SetActive(MaskObject, false);
        ShowStar(0);
    }

    private void ShowStar(int star)
    {
        if (Stars == null)
        {
            return;
        }
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(i < star);
        }
    }

    private static void SetActive(GameObject go, bool active)
    {
        if (go != null)
        {
            go.SetActive(active);
        }
    }
}
