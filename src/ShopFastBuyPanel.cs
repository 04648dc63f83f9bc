/*
 * A quick-buy dialog. Show takes an item id, an optional unit price, a starting count, whether
 * several can be bought, a cap and an optional callback, and SetShow then draws the item from
 * PropConfigItem and greys out or enables the count buttons. The add, minus and max handlers keep
 * the count between 1 and m_maxNum, and OnPress redraws the count and total cost. FastBuyTure
 * sends the purchase for the count shown in LabNum and then hides the panel.
 */
using UnityEngine;
using System;

public class ShopFastBuyPanel : SUIPanel {

	private const int MinNum = 1;
    public UISprite[] SprMinusAddMax;
	public UISprite Spr;
    public UISprite SprIcon;
    public UILabel LabName;
    public UILabel LabCost;
	public UILabel LabNum;
	private int m_gold;
	private int m_id;
	private bool m_piliang;
	private int m_maxNum = 99;
	private int m_num = 1;
	/// <summary>
	/// It is replaced only when Show receives a non-null action, so otherwise a callback from an
	/// earlier Show stays set.
	/// </summary>
	private Action<BuyShopRes> m_action;
	public void Show(int id,int sigelGold=0,int num=1,bool canpiliang=true,int maxNum=-1,Action<BuyShopRes> action=null)
	{

		m_id = id;
		m_num = num;
		m_maxNum=99;
		if(maxNum != -1)
		{
			m_maxNum=maxNum;
		}
		m_piliang = canpiliang;
		FastShopConfigItem fsci;
		// A zero unit price means the price is looked up in FastShopConfigItem; if that config is
		// missing, m_gold keeps its previous value.
		if(sigelGold==0)
		{
			 fsci= ConfigManager.GetConfig<FastShopConfigItem>(m_id);
			if (fsci != null) 
		   {
					m_gold = fsci.SingleIgnot;
			}
		}
		else
		{
			m_gold=sigelGold;
		}
		// This is how many units the Ingot balance can buy, capped at 99: 1000 ingots at 30 each
		// floors to 33.
		int maxnum = Mathf.FloorToInt((float)PlayerData.Ingot / (float)m_gold) <= 99 ? Mathf.FloorToInt((float)PlayerData.Ingot / (float)m_gold) : 99;
		// The smaller of the requested cap and the affordable count is kept, so a maxNum of 50
		// with 33 affordable gives 33.
		if(m_maxNum>maxnum)
		{
			m_maxNum=maxnum;
		}
		if (action != null) {
			m_action=action;

		}
		SetShow(num);
	}

	private void SetShow(int num)
	{
		PropConfigItem eci = ConfigManager.GetConfig<PropConfigItem>(m_id);
		if (eci != null) 
		{
			Spr.spriteName="frame"+eci.Grade;
			SprIcon.spriteName=eci.Icon;
			LabName.text=eci.Name;
		}

		// The buttons are greyed and their colliders disabled when multiple buying is off or the
		// cap is 1 or less, which includes being unable to afford any.
		if(m_piliang==false || m_maxNum<=1)
		{
			for(int i=0;i<SprMinusAddMax.Length;i++)
			{
				SprMinusAddMax[i].color=new Color(0.4f,0.4f,0.4f,1);
				SprMinusAddMax[i].GetComponent<BoxCollider>().enabled=false;
			}
		}
		else
		{
			for(int i=0;i<SprMinusAddMax.Length;i++)
			{
				SprMinusAddMax[i].color=new Color(1,1,1,1);
				SprMinusAddMax[i].GetComponent<BoxCollider>().enabled=true;
			}
		}
		// OnPress, called at the end, replaces this text with the total cost for num.
		if(m_gold<=PlayerData.Ingot)
		{
			LabCost.text=m_gold.ToString();
			LabCost.color=Color.green;
		}
		else
		{
			LabCost.text=m_gold.ToString();
			LabCost.color=Color.red;
		}
		OnPress(num);
	}
	

	public void FastBuyTure()
	{
		FastBuy();
		gameObject.SetActive(false);
	}

	public void FastBuyFalse()
	{
		gameObject.SetActive(false);
	}
	
	//button minus add max
	public void OnPress(int num)
	{

		LabNum.text=num.ToString();
		// The total is the unit price times the count, for example 30 × 4 = 120, shown green when
		// the Ingot balance covers it and red otherwise.
		int cost=m_gold*num;
		if(cost<=PlayerData.Ingot)
		{
			LabCost.text=cost.ToString();
			LabCost.color=Color.green;
		}
		else
		{
			LabCost.text=cost.ToString();
			LabCost.color=Color.red;
		}
	}
	
	public void OnClickAdd()
	{
		if(m_num<m_maxNum)
		{
			m_num++;
		}
		OnPress(m_num);
	}
	
	public void OnClickMinus()
	{
		if(m_num>1)
		{
			m_num--;
		}
		OnPress(m_num);
	}
	
	public void OnClickMax()
	{
		m_num=m_maxNum;
		OnPress(m_num);
	}

	//购买
	public void FastBuy()
	{
		FastShopConfigItem fsci = ConfigManager.GetConfig<FastShopConfigItem>(m_id);
		if (fsci != null) {
			NetworkManager network = AppRoot.GetInstance<NetworkManager>();
			if(m_action!=null)
			{
				// The count sent is parsed from LabNum's text, which is the value OnPress drew
				// last; a supplied callback receives the reply, and otherwise OnGetbuyShopItemRes
				// does.
				StartCoroutine(network.GetbuyShopItem(m_action,fsci.ShopID,fsci.TagsID,Convert.ToInt32(LabNum.text)));
			}
			else{
				StartCoroutine(network.GetbuyShopItem(OnGetbuyShopItemRes,fsci.ShopID,fsci.TagsID,Convert.ToInt32(LabNum.text)));
			}
		}else
		{
			Debug.Log("!!!!No Data!!!");
		}
	}

	private BuyShopRes _obj;
	//获取接口返回数据
	private void OnGetbuyShopItemRes(BuyShopRes obj)
	{
	}

	private void ReturnFunUI()
	{
		if(m_action != null)
		{
			m_action(_obj);
		}
	}


}
