/*
 * Shows one level entry in a chapter list and takes the player into that level. Show fills the
 * icon and name from the MapHardConfigItem for the id, then runs CheckIsOpen or checkIsOpen2. Both
 * treat an id greater than LocalStoreData.SLevel.CurLevel as locked and grey Spr_icon. OnClick
 * decides from that Greyed flag, so Show must run first, while OnBrtClickGo repeats the level
 * comparison itself. Both entry paths set CurAreaMap and CacheData.WantOpenLevel before loading
 * the Game_MapS1 scene.
 */
using UnityEngine;

/// <summary>
/// 关卡-章节车
/// </summary>
public class AccessNode : MonoBehaviour
{
    public UISprite Spr_vipBtn;
    public UISprite Spr_icon;
    public UISprite Spr_bg;
    public UILabel Lab_zhangjie;
    public UILabel Lab_name;
    public int M_guankaId = 0;
    public string M_zhangjie;
    public GameObject[] Btn_Lab;//0正常--1敬请期待
    public GameObject LockImgBtn;
    private bool m_isCompound = false;
    public void Show(int guanka_id, string zhangjie, bool isCompound = false)
    {
        m_isCompound = isCompound;
        // An id of 0 only hides the node, so M_guankaId, the labels and the lock state keep
        // whatever an earlier Show left.
        if (guanka_id == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            M_guankaId = guanka_id;
            M_zhangjie = zhangjie;
            MapHardConfigItem mmc = ConfigManager.GetConfig<MapHardConfigItem>(guanka_id);
            Spr_icon.spriteName = mmc.HeroIcon;
            Spr_icon.MakePixelPerfect();

            Lab_zhangjie.text = zhangjie;
            Lab_name.text = mmc.Name;

            if (!m_isCompound)
                CheckIsOpen();
            else checkIsOpen2();

        }
    }

    /// <summary>
    /// Lock renderer for compound mode. A locked level shows the second Btn_Lab entry and hides the
    /// lock image and the VIP button. An open level shows the first entry and sets the VIP button
    /// by player level: below 7 it is greyed and the lock image shows; from 7 to 22 it is greyed;
    /// from 23 it is ungreyed only when the VipDataConfigItem for PlayerData.VipLevel exists and
    /// its TenSaodang_oneClick is 1.
    /// </summary>
    public void checkIsOpen2()
    {
        bool ret = false;
        if (M_guankaId <= LocalStoreData.SLevel.CurLevel)
            ret = false;
        else
            ret = true;
        if (ret)
        {//灰色
            Spr_icon.Greyed = true;
            Btn_Lab[0].SetActive(false);
            Btn_Lab[1].SetActive(true);
            LockImgBtn.SetActive(false);
            Spr_vipBtn.gameObject.SetActive(false);
        }
        else
        {//正常
            Spr_icon.Greyed = false;
            Btn_Lab[0].SetActive(true);
            Btn_Lab[1].SetActive(false);
            if(PlayerData.Lv<7)
            {
                LockImgBtn.SetActive(true);
                Spr_vipBtn.Greyed = true;
            }else
            {
                if(PlayerData.Lv >= 23)
                {//23之前关闭
                    VipDataConfigItem vipCfg = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
                    if (vipCfg != null && vipCfg.TenSaodang_oneClick == 1)
                    {
                        Spr_vipBtn.Greyed = false;
                    }
                    else
                    {
                        Spr_vipBtn.Greyed = true;
                    }
                }else
                {
                    Spr_vipBtn.Greyed = true;
                }
                LockImgBtn.SetActive(false);
            }
            
        }
    }
    /// <summary>
    /// Standard lock renderer. Locked levels get labels at 0.45 grey and background sprite "22".
    /// Open levels get white labels and sprite "21". Spr_bg may be null.
    /// </summary>
    public void CheckIsOpen()
    {
        bool ret = false;
        if (M_guankaId <= LocalStoreData.SLevel.CurLevel)
            ret = false; //开启状态
        else
            ret = true;//未开启状态
        if (ret)
        {//灰色
			Spr_icon.Greyed = true;
			if(Spr_bg!=null) Spr_bg.spriteName = "22";
            Lab_zhangjie.color = new Color(0.45f, 0.45f, 0.45f, 1.0f);
            Lab_name.color = new Color(0.45f, 0.45f, 0.45f, 1.0f);
        }
        else
        {//正常
            Spr_icon.Greyed = false;
			if(Spr_bg!=null) Spr_bg.spriteName = "21";
            Lab_zhangjie.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            Lab_name.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
    }
    public void OnClick()
    {
        if (Spr_icon.Greyed)
        {
            Debug.Log("" + LocalizationManager.Instance.GATData.Get("AccessNode.cs_0") + "");
        }
        else
        {
			Debug.Log(""+LocalizationManager.Instance.GATData.Get("AccessNode.cs_1")+"");
            string levelId = M_guankaId.ToString();
            // The second and third digits of the id become the area map, e.g. id 10305 gives "03"
            // and area 3. An id with fewer than three digits makes Substring throw.
            LocalStoreData.SLevel.CurAreaMap = System.Convert.ToInt32(levelId.Substring(1, 2));
            AppRoot.GetInstance<CacheData>().WantOpenLevel = M_guankaId.ToString();
            GameManager.LoadLevel("Game_MapS1", false, false);
        }
    }
    
    public void OnBrtClickGo(){
        if (M_guankaId <= LocalStoreData.SLevel.CurLevel){
            // The first character of M_zhangjie is the area number, e.g. "3-2" gives 3. The field
            // itself is cut down to that character, and an empty value makes Substring throw.
            M_zhangjie = M_zhangjie.Substring(0,1);
            LocalStoreData.SLevel.CurAreaMap = System.Convert.ToInt32(M_zhangjie);
            AppRoot.GetInstance<CacheData>().WantOpenLevel = M_guankaId.ToString();
			GameManager.LoadLevel("Game_MapS1", false, false);
		}
	}
}
