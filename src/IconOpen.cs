/*
 * Gates a menu icon by server switch and player level each time it is enabled. For the objects
 * named 0004 and mysticalShop, a play switch value other than 1 deactivates the object. Below
 * Open_lv, color mode greys the icon, turns M_Box off and M_box2 on, while close mode hides the
 * object. At or above that level color mode does the reverse, and the red point follows the same
 * rule. OnClick passes M_tipStr to GameUIManager.ShowWord.
 */
using UnityEngine;

public class IconOpen : MonoBehaviour
{
    /// 碰撞
    public BoxCollider M_Box;
    public BoxCollider M_box2;
    /// 提示语句的ID
    public string M_tipStr;

    //新增功能的开启等级
    public int Open_lv;

    /// <summary>
    /// color greys the icon and swaps colliders, while close hides the whole object.
    /// </summary>
    public ShowType M_type;

    public UISprite M_spr;

    public UISprite M_redPoint;


    public void OnEnable()
    {
        // Returning right after deactivating skips the level check, so the greying and the red
        // point keep their previous state.
        if (gameObject.name == "0004")//宝石
        {
            if (CacheData.Tencent_Logininfo.Server.play_switch.gem != 1)
            {
                gameObject.SetActive(false);
                return;
            }
        }
        else if(gameObject.name == "mysticalShop")//神秘商店
        {
            if (CacheData.Tencent_Logininfo.Server.play_switch.mysticalShop != 1)
            {
                gameObject.SetActive(false);
                return;
            }
        }


        if (PlayerData.RoleData.level < Open_lv)//如果没达到新增功能开启等级
        {
            CanNotEnterGemUi();
        }
        else//如果达到了新增功能开启等级
        {
            // M_Box is switched only when M_spr is set, and M_box2 only when M_Box is also set.
            if (M_type == ShowType.color)
            {
                if (M_spr != null)
                {
                    M_spr.Greyed = false;
                    if (M_Box != null)
                    {
                        M_Box.enabled = true;
                        if (M_box2 != null)
                        {
                            M_box2.enabled = false;
                        }
                    }
                }
            }
            else
            {
                gameObject.SetActive(true);
            }
            if (M_redPoint != null)
            {
                M_redPoint.gameObject.SetActive(true);
            }
        }
    }

    public void OnClick()
    {
        GameUIManager _gameUiMgr = AppRoot.GetInstance<GameUIManager>();
        _gameUiMgr.ShowWord(M_tipStr);
    }

    private void CanNotEnterGemUi()//不能进入宝石界面
    {
        if (M_type == ShowType.color)
        {
            if (M_spr != null)
            {
                M_spr.Greyed = true;
                if (M_Box != null)
                {
                    M_Box.enabled = false;
                    if (M_box2 != null)
                    {
                        M_box2.enabled = true;
                    }

                }
            }
        }
        else
        {
            gameObject.SetActive(false);
        }

        if (M_redPoint != null)
        {
            M_redPoint.gameObject.SetActive(false);
        }
    }

    public enum ShowType
    {
        color,
        close
    }
}
