/*
 * One role card. SetZalrolixUI sets its name and sprite, and SetMaskImgShow toggles the mask.
 * CheckRoleData shows the model's star count and whether the role can be obtained, by comparing
 * PlayerData.Honor with the rank level of the data's CheckPoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZalrolixRole : MonoBehaviour {

    #region Field

    public UILabel roleName;
    public int selectIndex;
    public UISprite spImg;
    public GameObject maskImg ;
    public List<GameObject> stars;
    public GameObject canGet;
    public GameObject cantGet;
    #endregion

    #region Function
    public void SetZalrolixUI(string name,string imgName) 
    {
        roleName.text = name;
        spImg.spriteName = imgName;
    }

    public void SetMaskImgShow(bool isShow)
    {
        maskImg.SetActive(isShow);
    }

    public void CheckRoleData(ZalrolixConfigItem data)
    {
        // A negative selectIndex skips all checks and leaves the card as it is.
        if (selectIndex < 0)
        {
            return;
        }
       
        var config = ConfigManager.GetConfig<ModelConfigItem>(data.ID);
        SetStar(config.Star);
        bool isCanGet = true;
        RankConfigItem rankConfig = ConfigManager.GetConfig<RankConfigItem>(data.CheckPoint);
        // A role is obtainable when Honor is at least the rank level: with level 10, Honor 10
        // passes and Honor 9 does not.
        if (PlayerData.Honor < rankConfig.level)
        {
            isCanGet = false;
        }
        if (isCanGet)
        {
            canGet.SetActive(true);
            spImg.color = new Color(1,1,1);
        }
        else
        {
            cantGet.SetActive(true);
            // Unobtainable roles are dimmed to 47% grey. canGet and cantGet are only switched on
            // here, never off.
            spImg.color = new Color(0.47f, 0.47f, 0.47f);
        }


    }

    private void SetStar(int num)
    {
        // Only the single star object at index num - 1 is activated, and values outside 1 to 5
        // show none.
        switch (num)
        {
            case 1:
                stars[0].SetActive(true);
                break;
            case 2:
                stars[1].SetActive(true);
                break;
            case 3:
                stars[2].SetActive(true);
                break;
            case 4:
                stars[3].SetActive(true);
                break;
            case 5:
                stars[4].SetActive(true);
                break;
        }
    }
    #endregion
}
