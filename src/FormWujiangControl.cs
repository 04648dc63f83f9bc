/*
 * Draws one hero card among sibling cards and keeps only one of them selected. Assigning Data
 * triggers drawing. ShowData points forwarded input at the card's grandparent and stores the
 * object four levels up as the message target, so the card must sit at that depth in the
 * hierarchy. Selecting a card masks every sibling and disables its collider, and selecting it
 * again reverses this. SetMask and SetClick clear those effects across all children of the parent.
 */
using UnityEngine;
using System.Collections.Generic;
using GameData;

public class FormWujiangControl : MonoBehaviour
{
    public UISprite Spicon;
    public GameObject Mask;
    public UISprite Frame2;
    public UILabel Lbname;
    public UILabel Lblv;
    public UISprite Sprite;
    public GameObject Effect;
    public List<GameObject> Stars;
    GameObject m_sendMsgObj;

    public string Hname;
    public string Lv;
    public int Star;
    public string Icon;
    public string Uid;
    public int Power;

    public bool ClickSelf = true;
    GameData.RedHeroData m_data;

    /// <summary>
    /// Setting this stores the hero and redraws the card at once. Reading it returns the last value
    /// set.
    /// </summary>
    public RedHeroData Data
    {
        get { return m_data; }
        set
        {
            m_data = value;
            ShowData(m_data);
        }
    }

    private void ShowData(RedHeroData data)
    {
        UIForwardEvents _event = Sprite.GetComponent<UIForwardEvents>();
        _event.target = gameObject.transform.parent.parent.gameObject;
        m_sendMsgObj = gameObject.transform.parent.parent.parent.parent.gameObject;

        // OnSelectClick uses this name to tell this card from its siblings. Two cards with the
        // same model ID would therefore both be skipped when masking.
        gameObject.name = data.ModelData.ID;
        ModelConfigItem _model = data.ModelData;
        RedHeroBattleData _battle = data.BattleData;
        Star = (int)data.BattleData.StarLevel;
        Lv = _battle.Level.ToString();
        Uid = data.ModelData.ID;
        // data.Icon is parsed before the IsPlayer check, so it must be numeric even for the player
        // card. For the player card, god status is then recomputed from 4999000, and the sprite
        // follows sex: Sex 0 gives 4999000 and any other value gives 4999001.
        bool isG = IsGodHero(int.Parse(data.Icon));
        if (data.IsPlayer)
        {
            isG = IsGodHero(4999000);
            if (PlayerData.Sex == 0)
            {
                Spicon.spriteName = !isG ? "4999000" : "4999000_";
            }
            else
            {
                Spicon.spriteName = !isG ? "4999001" : "4999001_";
            }
        }
        else
        {
            Spicon.spriteName = !isG ? data.Icon : data.Icon + "_";
        }
        Icon = data.Icon;
        Power = data.FightPower;
        // The player card takes its labels from localization rather than from the model name.
        // Lbname is optional, and Hname is set either way.
        if (data.IsPlayer)
        {
            if(Lbname!=null)
                Lbname.text = "" + LocalizationManager.Instance.GATData.Get("FormWujiangControl.cs_0") + "";
            Hname = "" + LocalizationManager.Instance.GATData.Get("FormWujiangControl.cs_1") + "";
        }
        else
        {
            if (Lbname != null)
                Lbname.text = _model.Name;
            Hname = _model.Name;
        }
        Spicon.MakePixelPerfect();
        Lblv.text = "LV." + _battle.Level;
        // Quality picks the frame sprite, so Quality 3 gives frame3. StarLevel is one-based, so 2
        // shows Stars[1].
        Frame2.spriteName = "frame" + _battle.Quality;
        Stars[Star - 1].SetActive(true);
    }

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
    /// obj is passed through unchanged in both messages, and the toggle is this card's own
    /// ClickSelf. On select, every sibling whose name differs shows its Mask and loses its
    /// Collider, which leaves only this card clickable. Each child of the parent must carry a
    /// FormWujiangControl and a Collider.
    /// </summary>
    public void OnSelectClick(GameObject obj)
    {

        Transform _tr = gameObject.transform.parent;
        if (ClickSelf)
        {
            Effect.SetActive(true);
            ClickSelf = false;
            for(int i=0; i<_tr.childCount; i++)
            {
                Transform child = _tr.GetChild(i);
                if (child.name != gameObject.name)
                {
                    GameObject _mask = child.GetComponent<FormWujiangControl>().Mask;
                    _mask.SetActive(true);
                    child.GetComponent<Collider>().enabled = false;
                }
            }
            m_sendMsgObj.SendMessage("OnPrefabWujiangClick",obj,SendMessageOptions.DontRequireReceiver);
            Debug.Log("" + LocalizationManager.Instance.GATData.Get("FormWujiangControl.cs_2") + "");
        }
        else
        {
            Effect.SetActive(false);
            for (int i = 0; i < _tr.childCount; i++)
            {
                Transform child = _tr.GetChild(i);
                if (child.name != gameObject.name)
                {
                    GameObject _mask = child.GetComponent<FormWujiangControl>().Mask;
                    _mask.SetActive(false);
                    child.GetComponent<Collider>().enabled = true;
                }
            }
            ClickSelf = true;
            m_sendMsgObj.SendMessage("OnPrefabWujiangClick", obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Hides the Mask on every child of the parent, this card included. Colliders, Effect and
    /// ClickSelf are left unchanged.
    /// </summary>
    public void SetMask()
    {
        Transform tr = gameObject.transform.parent;
        for (int i = 0; i < tr.childCount; i++)
        {
            FormWujiangControl m_Mask = tr.GetChild(i).GetComponent<FormWujiangControl>();
            m_Mask.Mask.SetActive(false);
        }
    }

    /// <summary>
    /// Re-enables the Collider on every child of the parent. Masks, Effect and ClickSelf are left
    /// unchanged.
    /// </summary>
    public void SetClick()
    {
        Transform tr = gameObject.transform.parent;
        for (int i = 0; i < tr.childCount; i++)
        {
            FormWujiangControl m_Control = tr.GetChild(i).GetComponent<FormWujiangControl>();
            m_Control.GetComponent<Collider>().enabled = true;
        }
    }
}
