/*
 * Fills a hero slot with a portrait, level and one star marker, then relays clicks to another
 * object. ShowData must run before OnHeroClick, because it stores the object that clicks are sent
 * to. The portrait sprite comes from the model config when the icon ID has an entry, and otherwise
 * from a default chosen by sex. In every branch a god hero gets the same sprite name with a
 * trailing underscore. Each click flips ClickSelf and the Effect object, and then sends
 * OnDragHeroPrefab with this GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using GameData;

public class FormWujiang : MonoBehaviour
{
    public UILabel Name;
    public UILabel Lv;
    public UISprite Icon;
    public List<GameObject> Star;
    public GameObject Effect;
    GameObject m_sendMsgObj;

    public string Hname;
    public string HLv;
    public string Hstar;

    public int Power;

    public bool ClickSelf = true;
    /// <summary>
    /// For the player's own heroes, god status is looked up in PlayerData by parsing icon as an
    /// integer, so icon must be numeric then. For other heroes the god argument decides, and any
    /// nonzero value counts as god.
    /// </summary>
    public void ShowData(int lv, int star, GameObject obj, string icon,int power,int god,bool isMine)
    {
        ModelConfigItem _model = ConfigManager.GetConfig<ModelConfigItem>(icon);
        bool isG;
        if (isMine)//自己查找
        {
            isG = IsGodHero(int.Parse(icon));
        }
        else
        {
            isG = (god == 0) ? false : true;
        }

        if (_model != null)//模型表里有这个ID，显示头像
        {
            // This default model is replaced by a sprite chosen by sex. Sex 0 gives 4999000 and
            // any other value gives 4999001, with an underscore added for a god hero.
            if (_model.DefaultModel == "4999000")
            {
                if (PlayerData.Sex == 0)
                {
                    Icon.spriteName = !isG ? "4999000" : "4999000_";
                }
                else
                {
                    Icon.spriteName = !isG ? "4999001" : "4999001_";
                }
            }
            else
            {
                Icon.spriteName = !isG ? _model.DefaultModel : _model.DefaultModel + "_";
            }
        
        }
        else
        {
            if (isG)
            {
                Icon.spriteName = (PlayerData.Sex == 1) ? "11010_" : "11000_";
            }
            else
            {
                Icon.spriteName = (PlayerData.Sex == 1) ? "11010" : "11000";
            }
        }

        HLv = lv.ToString();
        Hstar = star.ToString();

        m_sendMsgObj = obj;
        Power = power;
        Lv.text = lv.ToString();
        // star is one-based, so star 3 switches on Star[2]. Only that marker is switched on, and
        // the other markers are left as they were.
        Star[star - 1].SetActive(true);
    }

    /// <summary>
    /// Returns true only when the player owns the hero and its God_general_id is above zero. An ID
    /// the player does not own gives false.
    /// </summary>
    static private bool IsGodHero(int id)
    {
        var heroData = PlayerData.GetRedHero(id);
        if (heroData != null)
        {
            if (heroData.God_general_id > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The first click shows Effect and clears ClickSelf, and the next click hides Effect and sets
    /// it again. Both branches send the same message with the same argument.
    /// </summary>
    public void OnHeroClick()
    {
        if (ClickSelf)
        {
            Effect.SetActive(true);
            ClickSelf = false;
            m_sendMsgObj.SendMessage("OnDragHeroPrefab",gameObject,SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Effect.SetActive(false);
            ClickSelf = true;
            m_sendMsgObj.SendMessage("OnDragHeroPrefab",gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
