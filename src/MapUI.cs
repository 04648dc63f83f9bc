/*
 * Drives a map's star-progress display: the trophy label, slider, light mask and reward boxes
 * taken from MapStarConfig rows for the current map. ResetBoxs lays out the boxes and sets
 * maxStar. InitMapData sets curStar and then fetches claimed steps from CacheData or the network,
 * and OnGetStarInfo marks each reached box as claimable or opened. A claim from the price panel
 * reaches GetPrice, which requests the reward, animates the box and records the step in the cache.
 * OnGetPrice then adds the returned hero and items. maxStar is the divisor for the slider, so
 * ResetBoxs must run before SetSlider or LightChange.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class MapUI : MonoBehaviour
{	
	NetworkManager net;
	public UISprite LightMask;
	int curStar = 0;//奖杯数量
	int maxStar = 0;//地图总星数
	public UISlider slider;
	public UILabel curLab;
	public UILabel maxLab;
	public BoxUI[] boxUIs;
	public UILabel[] boxLabs;
	public UISprite[] TitleSpr;
	public MapField mapField;
	/// <summary>
	/// When true, the label first shows one star fewer, so the flying-star animation can tick it up
	/// to curStar.
	/// </summary>
	public bool isWantAnim = false;
	/// <summary>
	/// Set by OnGetStarInfo: true when the last reached box is still unclaimed.
	/// </summary>
	bool m_color;
	void Start() {
		net = AppRoot.GetInstance<NetworkManager>();
		StartCoroutine(InitData());
	}
	
	/// <summary>
	/// Waits frame by frame until GameManager.GameReady, then waits for the bag props to load.
	/// </summary>
	IEnumerator InitData()
	{
		while (!GameManager.GameReady)
		{
			yield return 1;
		}
		yield return StartCoroutine(PlayerData.WaitGetBagProps());
	}
	//获取星星总数
	public void GetStarCount()
	{
		CacheData cache = AppRoot.GetInstance<CacheData>();
		int curMap = LocalStoreData.SLevel.CurAreaMap;
		// On a cache hit no request is made and OnGetStarInfo runs at once.
		if (cache.MapStarData.ContainsKey(curMap))
		{
			OnGetStarInfo(cache.MapStarData[curMap]);
		}
		else
		{
			StartCoroutine(net.GetMapStarInfo(
				LocalStoreData.SLevel.CurAreaMap,
				OnGetStarInfo));
		}
		
	}
	//获取地图数据
	public void InitMapData(int mapcount, int map)
	{
		curStar = mapcount;
		if (isWantAnim == true)
		{
			// E.g. mapcount 5 with animation shows "4".
			curLab.text = (curStar-1).ToString();

		}
		else
		{

			curLab.text = curStar.ToString();
		}
		// Compares label texts, so during animation a count one below the maximum does not count
		// as full.
		if (curLab.text == maxLab.text)
		{
			curLab.color = new Color(241, 237, 0);

		}
		else
		{
			// Uses m_color as left by the previous star-info pass, since GetStarCount runs only
			// after this.
			if (m_color == true)
			{
				curLab.color = new Color(241, 237, 0);
			}
			else
			{
				curLab.color = new Color(255, 255, 255);

			}

		}
		
		GetStarCount();
	}
	//设置slider位置
	public void SetSlider(bool isAnim)
	{   
		//通过值设置一个百分比
		if (isAnim == true)
		{
			// E.g. curStar 6, maxStar 20 with isAnim gives 5/20 = 0.25, while the light mask still
			// gets 6/20 = 0.3.
			slider.sliderValue = (float)(curStar-1) / maxStar;
		}
		else
		{
			slider.sliderValue = (float)(curStar) / maxStar;
		}
		
		LightMask.fillAmount = (float)curStar / maxStar;
	}
	
	void OnGetStarInfo(SerData.MapStarInfoRes obj)
	{
		CacheData cache = AppRoot.GetInstance<CacheData>();
		int curMap = LocalStoreData.SLevel.CurAreaMap;
		// The cache is only written when absent; after that the cached object is extended by
		// CreateClientMSData.
		if (!cache.MapStarData.ContainsKey(curMap))
		{
			cache.MapStarData.Add(curMap, obj);
		}
        
		// The three slots stand for steps 1 to 3; step n sets isOpen[n-1], so a step outside that
		// range throws.
		bool[] isOpen = new bool[3];
		for (int i = 0; i != 3; i++)
		{
			isOpen[i] = false;
		}
        
		int index = 0;
		if (obj.infos != null)
		{   
			foreach (var data in obj.infos)
			{
				index = Convert.ToInt32(data.Value.step);
				isOpen[index - 1] = true;
			}
		}
		MapStarConfig msc = ConfigManager.GetConfigs<MapStarConfig>();
		int num = 0;
		foreach (var config in msc.Datas)
		{
			if (LocalStoreData.SLevel.CurAreaMap == config.MapID)
			{   //将相关的表数据给到相应的宝箱数组
				// Matching rows are assigned to boxes in table order, so the num-th row pairs with
				// isOpen[num], that is step num+1.
				boxUIs[num].Msc = config;
				//当前奖杯数量大于达到能开启的星星数值
				if (curStar >= config.StarCount)
				{
					//宝箱状态是否开启
					if (!isOpen[num])
					{   //是否可开启
						boxUIs[num].ActiveCanOpenEff(true);
						// m_color ends with the value from the last reached box.
						m_color = true;

					}
					else
					{
						boxUIs[num].ActiveBox();
						m_color = false;
					}
				}
				boxLabs[num].text = config.StarCount.ToString();
				num++;
			}
		}
	}
    
	public void LightChange()
	{   //值放大缩小
		// Scales up to 44, then after 0.7 s back down to 24.
		iTween.ScaleTo(curLab.gameObject, iTween.Hash("scale", new Vector3(44, 44, 1), "time", .3f));
		iTween.ScaleTo(curLab.gameObject, iTween.Hash("scale", new Vector3(24, 24, 1), "delay", 0.7f, "time", .3f));
		//滑动条变化
		iTween.ValueTo(gameObject, iTween.Hash("from", slider.sliderValue, "to", (float)curStar / maxStar, "time", 1, "onupdate", "ChangeSlider", "oncompletetarget", gameObject));
  
		// Fades the mask alpha in over 0.5 s; LightOver then fades it out, and the chain ends in
		// DoOtherLogic.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", .5f, "onupdate", "ChangeAlpha", "oncomplete", "LightOver", "oncompletetarget", gameObject));
  
		StartCoroutine(ChangeStarNum());
	}
    
	IEnumerator ChangeStarNum()
	{
		// The count updates while the label is still enlarged.
		yield return new WaitForSeconds(.5f);
		curLab.text = curStar.ToString();
	}
    
	void ChangeSlider(float value)
	{
		// Feeds both the slider and the mask fill, so they move together.
		slider.sliderValue = value;
		LightMask.fillAmount = value;
	}
	void SliderOver()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", .5f, "onupdate", "ChangeAlpha", "oncomplete", "LightOver", "oncompletetarget", gameObject));
	}
	void ChangeAlpha(float index)
	{
		Color c = LightMask.color;
		LightMask.color = new Color(c.r, c.g, c.b, index);
	}
    
	void LightOver()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", .5f, "onupdate", "ChangeAlpha", "oncomplete", "DoOtherLogic", "oncompletetarget", gameObject));
	}
    
	void DoOtherLogic()
	{
		print("do something!");
        
	}
	IEnumerator GetPrice(int step)
	{
		yield return new WaitForSeconds(.5f);
		// The request starts, and the box effects play at once without waiting for the response.
		StartCoroutine(net.AcquiredMapStarRwd(LocalStoreData.SLevel.CurAreaMap, step, OnGetPrice));
		// Steps 1 to 3 map to boxes 0 to 2.
		int boxidx = step - 1;
		boxUIs[boxidx].ActiveOpenEff(true);
		boxUIs[boxidx].ActiveCanOpenEff(false);
		boxUIs[boxidx].ActiveBox();
		// Caches the step so later star-info passes show this box as opened without a refetch.
		CreateClientMSData(step);
		yield return 1;
	}
	void CreateClientMSData(int step)
	{   
		CacheData cache = AppRoot.GetInstance<CacheData>();
		int curMap = LocalStoreData.SLevel.CurAreaMap;
		SerData.mapStarData m = new SerData.mapStarData();
		m.step = step.ToString();
		if(cache.MapStarData[curMap].infos == null)
		{
			cache.MapStarData[curMap].infos = new Dictionary<string, SerData.mapStarData>();
			cache.MapStarData[curMap].infos.Add(step.ToString(),m);
		}
		else
		{
			cache.MapStarData[curMap].infos.Add(step.ToString(),m);
		}
	}

	public void GetPriceOne()
	{
		playEffPrice(1);
		
	}
    
	public void GetPriceTwo()
	{
		playEffPrice(2);
	}
    
	public void GetPriceThree()
	{
		playEffPrice(3);
	}
    
	void playEffPrice(int index)
	{
		StartCoroutine(GetPrice(index));
		
	}

    void OnGetPrice(SerData.MapStarRes obj)
	{
		GameUIManager ui = AppRoot.GetInstance<GameUIManager>();

		if (obj.general != null)
		{   //有武将
			// A returned general is added as a hero; bag items are added one by one with null
			// entries skipped.
			PlayerData.AddHero(new GameData.RedHeroBattleData[]{new GameData.RedHeroBattleData(obj.general)});
		}

		if (obj.bagItems != null)
		{
			foreach(SerData.SerBagPropData property in obj.bagItems)
			{
				if(property != null)
				{
					PlayerData.AddProp(new SerData.SerBagPropData[]{property});
				}
			}
			// The reward popup appears only when bagItems is present.
			ui.ShowManyItem(obj, null);
		}
	}
    
	public void ResetBoxs(int num)
	{

		curLab.text = "0"; //当前奖杯数量
		slider.sliderValue = 0;
		float width = 550;//slider 长度
		MapStarConfig msc = ConfigManager.GetConfigs<MapStarConfig>();
		// Hides every box first, so boxes without a matching row stay hidden.
		foreach (UILabel lab in boxLabs)
		{
			lab.transform.parent.gameObject.SetActive(false);
		}
		int i = 0;
		foreach(var config in msc.Datas)
		{   //找不到匹配的东西于是不加载值，但是会出显示NGUI文本
			if (LocalStoreData.SLevel.CurAreaMap == config.MapID)
			{
				maxLab.text = config.mapCount.ToString();
				boxLabs[i].text = config.StarCount.ToString();
				boxUIs[i].DefBox();
				boxUIs[i].ActiveCanOpenEff(false);
				boxUIs[i].ActiveOpenEff(false);
				
				boxLabs[i].transform.parent.gameObject.SetActive(true);
                //设置宝箱的位置
                boxLabs[i].transform.parent.localPosition = new Vector3((float)config.StarCount / config.mapCount * width, 0, 0);
				i++;
				// maxStar comes from the last matching row's mapCount.
				maxStar = config.mapCount;
			}
		}
	}
	
}
