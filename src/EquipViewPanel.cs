/*
 * Shows a detail panel for one item or piece of equipment and runs the action the player picks on
 * it. ShowInfo stores the item, the two ViewBtn actions and a mode number, then fills the Left
 * view. The button handlers branch on that mode number: they open the Right compound view, apply a
 * ViewBtn action and close, or open the Piliang batch view for stacked items. ChangeCompound moves
 * the mode to another value and relabels and recolours the first button. Closing destroys the
 * panel, and the OnClose path refreshes a sibling HeroPanel's equipment.
 */
using UnityEngine;

public class EquipViewPanel : SUIMaskPanel
{
	public GameObject Confirm_sweep;
	public GameObject Confirm_chuzhan;
	public UIGrid M_grid;
	
	public PropChildCompound Right;
	public GameObject Piliang;
	
	public PropChildPanel Left;

    private GameData.IProp m_data;
    private ViewBtn m_btn1;
    private ViewBtn m_btn2;
	public  UILabel Lab_btn1;
	public  UILabel Lab_btn2;
	public  UISprite Spr_btn1;
	/// <summary>
	/// Mode number passed in by the caller. It picks the OnBtn1Click and OnBtn2Click branches and
	/// the first button's tint, and ChangeCompound rewrites it.
	/// </summary>
	private int m_mCompound ;

    /// <summary>
    /// Stores the item and button actions that every click handler reads, so it is expected to run
    /// before any button is pressed. The compound view starts hidden.
    /// </summary>
    public void ShowInfo(GameData.IProp data,ViewBtn btn1 = null, ViewBtn btn2 = null, int ComPound = 0,int heroLv=0)
    {
		m_mCompound = ComPound;
        m_data = data;
        m_btn1 = btn1;
        m_btn2 = btn2;
		
		Right.gameObject.SetActive(false);
     GameData.EquipmentData equipData = new GameData.EquipmentData(data.RealID);
     if(equipData != null)
        {
        Left.InitData(equipData, m_btn1, m_btn2, heroLv);
        }
		
		Right.gameObject.SetActive(false);
		// Re-lays out the grid after Right's visibility changes.
		M_grid.Reposition();

		// Tints the first button to match the starting mode.
		SetBtn1Color(ComPound);
    }

	
	//强化
    void OnBtn1Click(GameObject sender)
    {
		switch(m_mCompound)
		{
			case 999:
				Right.gameObject.SetActive(true);
				Right.Show(m_data.RealID);	
				M_grid.Reposition();			
				break;
			case 888:
				Right.gameObject.SetActive(true);
				Right.Show(m_data.RealID);	
				M_grid.Reposition();			
				break;
			case 14:
				m_btn1.DealProp(m_data,1);
				Close();			
				break;			
			case 15:
				Right.gameObject.SetActive(true);
				Right.Show(m_data.RealID);	
				M_grid.Reposition();
				break;
			case 144:
		        Debug.Log(""+LocalizationManager.Instance.GATData.Get("EquipViewPanel.cs_1")+"");
				break;			
			case 155:
				Right.gameObject.SetActive(true);
				Right.Show(m_data.RealID);	
				M_grid.Reposition();			
				break;			
			default:
				// Only the two labels listed here do anything. Any other label text leaves the
				// panel open and unchanged.
				switch(Lab_btn1.text)
				{
					case "確認":						
						Close();			
						break;
					case "売却":						
						string iRealID=m_data.RealID;
						PropConfigItem propConfig = ConfigManager.GetConfig<PropConfigItem>(iRealID);
						// A stackable item held more than once opens the Piliang batch view and
						// hides both detail views. A single or non-stackable item is handled right
						// away for one unit, shows a green floating notice and closes.
						if(propConfig.Overlayable)
						{
							if(PlayerData.GetCountByCfgID(iRealID)>1)	
							{
						        Debug.Log(""+LocalizationManager.Instance.GATData.Get("EquipViewPanel.cs_4")+"");
						        Left.gameObject.SetActive(false);
						        Right.gameObject.SetActive(false);
						        Piliang.SetActive(true);
								
								// The cast requires m_data to be a BagPropData here; any other
								// IProp throws InvalidCastException.
								Piliang.GetComponent<OneClickUse>().Show(iRealID,((GameData.BagPropData)m_data).Index, ""+LocalizationManager.Instance.GATData.Get("EquipViewPanel.cs_5")+"");
							}
							else
							{
						        m_btn1.DealProp(m_data,1);
						        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
						        gui.ShowWord(""+LocalizationManager.Instance.GATData.Get("EquipViewPanel.cs_6")+"", new Vector3(0, 140, 0), new Vector3(0f, 200, 0), Color.green);
						        Close();	
							}
						}
						else
						{
							m_btn1.DealProp(m_data,1);
					        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
					        gui.ShowWord(""+LocalizationManager.Instance.GATData.Get("EquipViewPanel.cs_7")+"", new Vector3(0, 140, 0), new Vector3(0f, 200, 0), Color.green);
					        Close();	
						}
						break;
				}
				break;
		}
    }


    //合成或卖卡牌
    void OnBtn2Click(GameObject sender)
    {
		if(m_mCompound==14)
		{
			Right.gameObject.SetActive(true);
			Right.Show(m_data.RealID);	
			M_grid.Reposition();
		}
		else
		{			
			m_btn2.DealProp(m_data,1);
			
	        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
	        gui.ShowWord(""+LocalizationManager.Instance.GATData.Get("EquipViewPanel.cs_8")+"", new Vector3(0, 140, 0), new Vector3(0f, 200, 0), Color.green);
	        Close();
		}
    }


    void OnBtn3Click(GameObject sender)
    {
        Close();
    }
	
	//强化时的4个按钮状态转换
	public void ChangeCompound()
	{
		if(m_mCompound == 999)
		{
			m_mCompound = 144;
			Lab_btn1.text = "レベル不足";
		}
		else if(m_mCompound == 888)
		{
			m_mCompound = 14;
			Lab_btn1.text = ""+LocalizationManager.Instance.GATData.Get("EquipViewPanel.cs_10")+"";
		}
		else if(m_mCompound == 14)
		{

		}
		else if(m_mCompound == 15)
		{	
			m_mCompound = 14;
			Lab_btn1.text = ""+LocalizationManager.Instance.GATData.Get("EquipViewPanel.cs_11")+"";
		}
		else if(m_mCompound == 144)
		{
			Debug.Log(""+LocalizationManager.Instance.GATData.Get("EquipViewPanel.cs_12")+"");
		}
		else if(m_mCompound == 155)
		{	
			m_mCompound = 144;
			Lab_btn1.text = "レベル不足";
		}
		SetBtn1Color(m_mCompound);
	}
	
	
	/// <summary>
	/// States 999, 888, 144 and 155 grey the sprite to 0.4. Every other value ends white, because
	/// the colour is reset first.
	/// </summary>
	private void SetBtn1Color(int state)
	{
		Spr_btn1.color = new Color(1,1,1,1);
		if(state == 999)
		{
			Spr_btn1.color = new Color(0.4f,0.4f,0.4f,1);
		}
		else if(state == 888)
		{
			Spr_btn1.color = new Color(0.4f,0.4f,0.4f,1);
		}
		else if(state == 14)
		{

		}
		else if(state == 15)
		{
			Spr_btn1.color = new Color(1,1,1,1);
		}
		else if(state == 144)
		{
			Spr_btn1.color = new Color(0.4f,0.4f,0.4f,1);
		}
		else if(state == 155)
		{
			Spr_btn1.color = new Color(0.4f,0.4f,0.4f,1);
		}
	}

	
	/// <summary>
	/// Runs OnClose directly, which refreshes the hero equipment and then runs the base close,
	/// without calling Close.
	/// </summary>
	public void Guanbi()
	{
		this.OnClose();
	}



    protected override void OnClose()
    {
        ShuaxinHeroEquips();
        base.OnClose();
    }

    /// <summary>
    /// Looks up a HeroPanel at "heroui" under this panel's parent. If none is returned, nothing is
    /// refreshed.
    /// </summary>
    public void ShuaxinHeroEquips()
    {
        HeroPanel data = ObjectHelp.GetChildComponent<HeroPanel>(this.gameObject.transform.parent, "heroui");
        if (data != null)
        {
            data.ShuaxinEquip();
        }
    }

    /// <summary>
    /// Applies btn1 to the given count in one call, then shows a notice and closes.
    /// </summary>
    public void YjTrue(int count)
    {
        m_btn1.DealProp(m_data, count);
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowWord(""+LocalizationManager.Instance.GATData.Get("EquipViewPanel.cs_14")+"", new Vector3(0, 140, 0), new Vector3(0f, 200, 0), Color.green);
        Close();
    }

    /// <summary>
    /// Destroys the whole panel object, so any later click on it does nothing.
    /// </summary>
    public void Close()
    {
        Destroy(this.gameObject);
    }

    void Cancel()
    {
        Confirm_sweep.SetActive(false);
    }

    /// <summary>
    /// Costs twice the Right view's Last_tenCount in Ingot; for example, 5 needs 10. When the
    /// player is short, the buy prompt opens and the confirm dialog stays up. Otherwise the dialog
    /// closes, both views return and OneKey runs.
    /// </summary>
    public void OnClickTenOk()
    {
        if (PlayerData.Ingot < Right.Last_tenCount * 2)
        {
            AppRoot.GetInstance<GameUIManager>().ShowBuyGold2();
            return;
        }

        Confirm_chuzhan.SetActive(false);
        Left.gameObject.SetActive(true);
        Right.gameObject.SetActive(true);
 
        Right.OneKey();
    }

    /// <summary>
    /// Dismisses the confirm dialog and restores both views without running OneKey.
    /// </summary>
    public void OnClickNo()
    {
        Confirm_chuzhan.SetActive(false);
        Left.gameObject.SetActive(true);
        Right.gameObject.SetActive(true);
 
    }
}
