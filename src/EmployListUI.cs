/*
 * Shows up to three heroes side by side in one list row and records which one was clicked. The
 * owning panel fills slots through SetEmployData and registers itself through SetSendMessageObj. A
 * click stores the slot in select and sends SetActive with this row to that panel, which reads the
 * hero through GetData and flips its state through SetData.
 */
using UnityEngine;

public class EmployListUI : MonoBehaviour {
	
	public GameObject sendMessageObj;

    public UISprite imgSp1;
	public UISprite imgSp2;
	public UISprite imgSp3;
	
	public UISprite Frame;
	public UISprite Frame2;
	public UISprite Frame3;
	
	public UILabel lv1;
	public UILabel lv2;
	public UILabel lv3;

	public GameObject[] Stars1;
	public GameObject[] Stars2;
	public GameObject[] Stars3;
	
	private GameData.RedHeroData heroData1;
	private GameData.RedHeroData heroData2;
	private GameData.RedHeroData heroData3;
	
	/// <summary>
	/// Slot number 1 to 3 of the last clicked sprite; it keeps its previous value when the clicked
	/// object matches none of the three.
	/// </summary>
	public int select;
	
	public void SetSendMessageObj(GameObject obj)
	{
		this.sendMessageObj = obj;
		
	}

    /// <summary>
    /// Each non-null argument fills its own slot and activates that slot's parent, while null
    /// arguments leave their slot as it was, so a row can be filled one hero per call.
    /// </summary>
    public void SetEmployData(GameData.RedHeroData hd1,GameData.RedHeroData hd2,GameData.RedHeroData hd3)
    {
        string resName = string.Empty;
		GameData.RedHeroBattleData heroData;
		ModelConfigItem modelData;
		if(hd1 != null)
		{
		  heroData = hd1.BattleData;
		  imgSp1.transform.parent.gameObject.SetActive(true);
		  modelData = hd1.ModelData;
          resName = modelData.ID;
          // Heroes with a God_general_id above zero use the model ID followed by an underscore as
          // the sprite name.
          if (hd1.God_general_id > 0)
          {
              resName += "_";
          }
          imgSp1.spriteName = resName;
          // The sprite object is renamed to the hero's GeneralID, so the name printed in
          // OnClickEmploy is that id.
          imgSp1.gameObject.name = hd1.BattleData.GeneralID.ToString();
		  lv1.text = hd1.Data.Level.ToString();
		  // StarLevel is one-based: a StarLevel of 3 activates Stars1[2], so it must lie between 1
		  // and the array length.
		  Stars1[(int)(hd1.BattleData.StarLevel - 1)].SetActive(true);
		  heroData1 = hd1;
		  Frame.spriteName = "frame"+heroData.Quality;
		  
		}

        if (hd2 != null)
        {
			heroData = hd2.BattleData;
		    imgSp2.transform.parent.gameObject.SetActive(true);
			modelData = hd2.ModelData;
		    resName = modelData.ID;
            if (hd2.God_general_id > 0)
            {
                resName += "_";
            }
			
            imgSp2.spriteName = resName;
            imgSp2.gameObject.name = hd2.BattleData.GeneralID.ToString();
            lv2.text = hd2.Data.Level.ToString();
            Stars2[(int)(hd2.BattleData.StarLevel - 1)].SetActive(true);
            heroData2 = hd2;
			Frame2.spriteName = "frame"+heroData.Quality;
        }

        if (hd3 != null)
        {
			heroData = hd3.BattleData;
		    imgSp3.transform.parent.gameObject.SetActive(true);
			modelData = hd3.ModelData;
		    resName = modelData.ID;
            if (hd3.God_general_id > 0)
            {
                resName += "_";
            }
			
            imgSp3.spriteName = resName;
            imgSp3.gameObject.name = hd3.BattleData.GeneralID.ToString();
            lv3.text = hd3.Data.Level.ToString();
            Stars3[(int)(hd3.BattleData.StarLevel - 1)].SetActive(true);
            heroData3 = hd3;
			Frame3.spriteName = "frame"+heroData.Quality;
        }

    }

	public void OnClickEmploy(GameObject obj)
	{
		print(obj.name);
		if(obj == this.imgSp1.gameObject)
		{
			select = 1;
		}
		if(obj == this.imgSp2.gameObject)
		{
			select = 2;
		}
		if(obj == this.imgSp3.gameObject)
		{
			select = 3;
		}
		
		// DontRequireReceiver lets the call pass silently if sendMessageObj has no SetActive
		// method.
		sendMessageObj.SendMessage("SetActive",this,SendMessageOptions.DontRequireReceiver);
	}

	public void SetData(int index)
	{
		if(index == 1)
		{
			bool bFlag = SetBattleDataState(heroData1);
		}
		if(index ==2)
		{
			bool bFlag = SetBattleDataState(heroData2);
		}
		if(index ==3)
		{
			bool bFlag = SetBattleDataState(heroData3);
		}
	}

	/// <summary>
	/// Returns null when select is not 1, 2 or 3, or when that slot was never filled.
	/// </summary>
	public GameData.RedHeroData GetData()
	{
		GameData.RedHeroData hd = null;
		if(select == 1)
		{
			hd = heroData1;
		}else if(select == 2)
		{
			hd = heroData2;
		}else if(select == 3)
		{
			hd = heroData3;
		}

		return hd;
	}
	
	/// <summary>
	/// Toggles State between 2 and 0: a hero at 2 drops to 0 and yields false, and any other value
	/// becomes 2 and yields true.
	/// </summary>
	private bool SetBattleDataState(GameData.RedHeroData hd)
	{
		if(hd.BattleData.State == 2)
		{
			hd.BattleData.State = 0;
			return false;
		}
		else
		{
		    hd.BattleData.State = 2;
		}	
		return true;
	}

}
