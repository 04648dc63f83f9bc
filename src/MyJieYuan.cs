/*
 * Controls one bonded-hero slot in the bonding list, showing either a hero's icon, level, quality
 * frame and stars, an empty placeholder, or a VIP lock badge. The slot index, set through
 * SetJieYuanIndex, mirrors the layout of odd slots and decides where the mask and VIP badge sit,
 * so it must be set before SetMask and SetVip. The list panel reads IsEmpty, Heroid and _info when
 * the slot is clicked.
 */
using UnityEngine;
using GameData;

public class MyJieYuan : MonoBehaviour {
    public GameObject WujiangObj;
    public GameObject StateObj;
    public GameObject VipObj;
    public UISprite Bg_frame;
    public UISprite Bg_empty;
    public UILabel Des;
    public UILabel Value;
    public UILabel Name;
    public UILabel Lev;
    public UISprite HeroIcon;
    public UISprite HeroFrame;
    public Transform YuanSign;
    public Transform Frame;
    /// <summary>
    /// General ID of the hero shown. The list panel assigns it; Show does not.
    /// </summary>
    public int Heroid;
    public GameObject[] Stars;
    public GameObject MaskObject;
    /// <summary>
    /// True while no hero is shown. The list panel ignores clicks on empty slots.
    /// </summary>
    public bool IsEmpty = true;

    public YuanInfo _info;

    public UISprite Vip_sign;
    public UISprite Vip_Text;
    public UISprite Vip_Text2;

    private int _index;

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="info"></param>
    public void Show(YuanInfo info) {
        // A null info clears the slot. A non-null one is kept for the detail panel and drawn by
        // its general ID.
        if (info != null) {
            _info = info;
            Show(info.general_id);
        } else {
            ClearYuanUI();
        }
    }
    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="general_id"></param>
    public void Show(int general_id) {
        RedHeroData data = PlayerData.GetRedHero(general_id);
        SetEmpty(false);
        VipObj.SetActive(false);
        if (Name != null) {
            Name.text = data.ModelData.Name;
        }

        if (HeroIcon != null) {
            HeroIcon.gameObject.SetActive(true);
            // Heroes with a positive God_general_id use their icon name with a trailing
            // underscore.
            if (data.God_general_id > 0) {
                HeroIcon.spriteName = data.Icon + "_";
            } else {
                HeroIcon.spriteName = data.Icon;
            }
            HeroFrame.spriteName = "frame" + data.BattleData.Quality;
        }
        if (Lev != null) {
            Lev.text = data.BattleData.Level.ToString();
        }
        ShowStar((int)data.BattleData.StarLevel);
        // Re-enables the collider that SetMask turns off.
        GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// 未结缘状态
    /// </summary>
    public void SetEmpty(bool isempty) {
        IsEmpty = isempty;
        if (!IsEmpty) {
            StateObj.gameObject.SetActive(true);
            WujiangObj.gameObject.SetActive(true);
            Bg_empty.gameObject.SetActive(false);
            Bg_frame.gameObject.SetActive(true);
        } else {
            WujiangObj.gameObject.SetActive(false);
            StateObj.gameObject.SetActive(false);
            Bg_empty.gameObject.SetActive(true);
            Bg_frame.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 传入结缘索引
    /// </summary>
    /// <param name="index">结缘索引</param>
    public void SetJieYuanIndex(int index) {
        SetIndexPosi(index);       
    }
    private void SetIndexPosi(int index)
    {
        _index = index;
        // Even slots use the base layout. Odd slots shift the hero and state objects and turn the
        // frame 180 degrees around Y, mirroring it.
        if (index % 2 == 0)
        {
            Bg_empty.spriteName = "yuanfen2_18";
            WujiangObj.transform.localPosition = new Vector3(323, 145, -1);
            StateObj.transform.localPosition = new Vector3(0, 0, -1);
            Frame.transform.localEulerAngles = new Vector3(0, 0, 0);            
        }
        else
        {
            WujiangObj.transform.localPosition = new Vector3(400, 145, -1);
            StateObj.transform.localPosition = new Vector3(-85, 0, -1);
            Bg_empty.spriteName = "yuanfen2_13";
            Frame.transform.localEulerAngles = new Vector3(0, -180, 0);
        }

    }
    /// <summary>
    /// VIP限制开启
    /// </summary>
    public void SetMask() {
        if (MaskObject != null) {
            MaskObject.SetActive(true);
            GetComponent<BoxCollider>().enabled = false;
            // _index / 2 is 0 only for indexes 0 and 1, which get the first mask position; every
            // later slot uses the second one.
            if (_index / 2 == 0) {
                MaskObject.transform.localPosition = new Vector3(-10, 20, -2.5f);
            } else {
                MaskObject.transform.localPosition = new Vector3(68, 20, -2.5f);
            }
        }
    }
    /// <summary>
    /// VIP等级开启
    /// </summary>
    /// <param name="lev">VIP等级</param>
    public void SetVip(int lev) {
        SetVips(lev);
    }
    private void SetVips(int viplev) {
        if (!IsEmpty) {
            SetEmpty(true);
        }
        VipObj.SetActive(true);
        // Levels below 10 use a single digit sprite. From 10 up, the first sprite shows 1 and the
        // second shows the last digit, so level 12 draws 1 and 2.
        if (viplev < 10) {
            Vip_Text.spriteName = "VIPIcon_" + viplev;
            Vip_Text2.enabled = false;
        } else {
            Vip_Text.spriteName = "VIPIcon_1";
            Vip_Text2.enabled = true;
            Vip_Text2.spriteName = "VIPIcon_" + viplev % 10;
        }
        Vip_sign.transform.parent.gameObject.SetActive(true);

        // As in SetMask, only indexes 0 and 1 take the second position here; all later slots take
        // the first.
        if (_index / 2 != 0) {
            VipObj.transform.localPosition = new Vector3(-100, 0, -10);
        } else {
            VipObj.transform.localPosition = new Vector3(-20, 0, -10);
        }
    }

    /// <summary>
    /// 清除UI
    /// </summary>
    public void ClearYuanUI() {
        YuanSign.gameObject.SetActive(false);
        if (Name != null) {
            Name.text = string.Empty;
        }
        SetEmpty(true);
        VipObj.SetActive(false);
    }

    /// <summary>
    /// Activates the first star objects up to the star level and hides the rest. A level above the
    /// array length shows every star.
    /// </summary>
    private void ShowStar(int star) {
        if (Stars == null)
            return;
        for (int i = 0; i < Stars.Length; i++) {
            if (i < star) {
                Stars[i].SetActive(true);
            } else {
                Stars[i].SetActive(false);
            }
        }
    }
}
