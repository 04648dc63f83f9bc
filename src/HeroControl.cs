/*
 * Displays one hero's portrait, name, level, star rating and quality frame in the UI, and tracks
 * whether the hero can be selected. Assigning Data draws everything through ShowData, and Reflush
 * redraws the stored data. Select, SetHeroDead and SetDead only show or hide overlay objects.
 * CanSelect switches the attached Collider on or off.
 */
using UnityEngine;

public class HeroControl : MonoBehaviour {

    public UISprite Spr_isFriend;//宗门
    public UILabel Lbname;//名字
    public UILabel Lblv;
    public UISprite Frame2;
    
    public GameObject Dead;//死亡
    public GameObject[] Stars;//星级
    public UISprite Spicon;
    public UISprite Frame;

    public GameObject MaskDead;//(黑白图)

    GameData.RedHeroData m_data;

    public string Icon;
    public int Gold;

    public GameData.RedHeroData Data
    {
        get { return m_data; }
        set { 
            // Each assignment redraws at once, so the widgets always reflect the latest value.
            m_data = value;
            ShowData(m_data);
        }
    }

    void Awake()
    {
        // Going through the CanSelect setter here also enables the Collider, so the hero starts
        // out clickable.
        CanSelect = true;
    }



	/// <summary>
	/// 显示武将选中框
	/// </summary>
    public void Select(bool tf)
    {
        if (Frame != null)
        {
            Frame.gameObject.SetActive(tf);
        }
    }
	
	/// <summary>
	/// 显示撤离标识
	/// </summary>
	/// <param name="dead"></param>
    public void SetHeroDead(bool dead)
    {
        if (dead)
        {
            Dead.gameObject.SetActive(true);
        }
        else
        {
            Dead.gameObject.SetActive(false);
        }
    }

    public void SetDead(bool isTrue)
    {

        if (isTrue)
        {
            // MaskDead and the star objects are separate from the Dead marker that SetHeroDead
            // toggles.
            MaskDead.SetActive(true);
            foreach (GameObject go in Stars)
            {
                go.SetActive(false);
            }
        }
        else
        {
            MaskDead.SetActive(false);
            // Data must already be set. Star level 1 maps to Stars[0], so StarLevel has to lie
            // between 1 and Stars.Length.
            Stars[(int)Data.BattleData.StarLevel - 1].SetActive(true);
        }
    }

    private void ShowData(GameData.RedHeroData data)
	{
		ModelConfigItem modeldata = data.ModelData;
        GameData.RedHeroBattleData BattleData = data.BattleData;

        Icon = data.Icon;
		
		string speicon = string.Empty;
        // Player heroes use one of two fixed sprite names chosen by IsMan. Other heroes use their
        // own Icon. In both cases a positive God_general_id appends "_" to the sprite name.
        if (data.IsPlayer)
        {
            if (data.IsMan)
            {
                speicon = "4999001";
            }
            else
            {
                speicon = "4999000";
            }

            if (data.God_general_id > 0)
            {
                speicon = speicon + "_";
            }
			
            Spicon.spriteName = speicon;
			Spicon.MakePixelPerfect();
			
			if(Lbname){
			Lbname.text = string.Empty + LocalizationManager.Instance.GATData.Get("HeroControl.cs_0") + string.Empty;
			}
        }
        else {
			
			if (data.God_general_id > 0) {
				Spicon.spriteName = data.Icon + "_";
			}else{
				Spicon.spriteName = data.Icon;
			}
			Spicon.MakePixelPerfect();
			
			if(Lbname){
			Lbname.text = modeldata.Name;
			}
		}
		
        Lblv.text = BattleData.Level.ToString();
        // This only turns on the current level's star and never hides the others.
        Stars[(int)data.BattleData.StarLevel - 1].SetActive(true);
		// A Quality of 3, for example, gives the sprite "frame3".
		Frame2.spriteName = "frame" + BattleData.Quality;
    }
    public bool CanSelect
    {
        get
        {
            return m_canselect;
        }
        set
        {
            m_canselect = value;
            // This needs a Collider on the same GameObject.
            this.GetComponent<Collider>().enabled = value;
        }
    }
    private bool m_canselect;

    public void Reflush() {
        // Before Data is first assigned there is nothing to draw, so nothing happens.
        if (m_data != null)
        {
            ShowData(m_data);
        }
    }
}
