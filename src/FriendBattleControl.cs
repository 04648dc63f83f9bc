/*
 * Draws one selectable hero card in a friend-battle list. Assigning Data redraws the icon, level,
 * star and quality frame. SetInfo then sets the shortened name and the gold cost, which depends on
 * Data through Power, so Data must be set first. Select shows or hides the highlight frame.
 */
using UnityEngine;
using LitJson;
using GameData;

public class FriendBattleControl : MonoBehaviour 
{

    public UILabel LabRoleName;
    public UISprite SprAixin;
    public UILabel LabGold;
    public UISprite Frame2;
    public UILabel Lblv;
	public GameObject[] Stars;
     public UISprite Spicon;
     public UISprite Frame;

    

    public bool IsFriend
    {
        get;
        private set;
    }

    public int Gold
    {
        get;
        private set;
    }

    /// <summary>
    /// Reads FightPower from Data, so it throws NullReferenceException while Data is unset.
    /// </summary>
    public int Power
    {
        get { return Data.FightPower; }
    }

    private GameData.RedHeroData m_data;
    /// <summary>
    /// Every assignment redraws the card.
    /// </summary>
    public GameData.RedHeroData Data
    {
        get { return m_data; }
        set
        {
            m_data = value;
            ShowData(m_data);
        }
    }

    void Start()
    {

    }
    

    public void SetInfo(string rolename,bool isFriend)
    {
        if (rolename.Length > 4)
            LabRoleName.text = rolename.Substring(0, 2) + "...";
        else
            LabRoleName.text = rolename;

        SprAixin.enabled = true;
        if (isFriend)
        {
            SprAixin.spriteName = "gotobattlem_1";
            LabGold.text = "[00FF00]X0[-]";
            Gold = 0;
        }
        else
        {
            SprAixin.spriteName = "gotobattlem_2";
            Gold = Power/10;
            LabGold.text = (PlayerData.Gold >= Gold) ? ("[00FF00]X" + Gold.ToString() + "[-]") : ("[FF0000]X" + Gold.ToString() + "[-]");
        }
        IsFriend = isFriend;
    }


    public void Select(bool tf)
    {
        if (Frame != null)
            Frame.gameObject.SetActive(tf);
    }
    

    private void ShowData(GameData.RedHeroData data)
    {
        ModelConfigItem modelConfig = data.ModelData;
        GameData.RedHeroBattleData battleData = data.BattleData;
        // Heroes with a positive God_general_id use the icon sprite name with "_" appended.
        if (data.God_general_id > 0)
        {
            Spicon.spriteName = data.Icon + "_";
        }
        else
        {
            Spicon.spriteName = data.Icon;
        }

        
        Spicon.MakePixelPerfect();
        Lblv.text = battleData.Level.ToString();
        // StarLevel is used 1-based: level 3 turns on Stars[2]. A level of 0 or one above
        // Stars.Length throws IndexOutOfRangeException.
        Stars[(int)data.BattleData.StarLevel-1].SetActive(true);
        Frame2.spriteName = "frame" + battleData.Quality;
        
    }
}
