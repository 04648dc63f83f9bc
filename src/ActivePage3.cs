/*
 * Shows the single-recharge activity page: when the type21 flag is 1 it reads the stored activity
 * config only to show its end time, and the recharge button opens the town scene's VIP screen.
 */
#region using

using GameData;
using LitJson;
using UnityEngine;

#endregion
//单笔充值
public class ActivePage3 : ActivityPagePanel
{
    public UILabel EndTime3;


    protected override void InitActive()
    {
        if (LocalStoreData.SOperator.GetInt("type21") == 1)
        {
            var data = JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData" + 21));
            EndTime3.text = string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage3.cs_0") + "：  " + data.infos.endTime.Substring(0, 10);
        }
    }

    public void OnBrtClickRecharge()
    {
        TownControl.Arg = EmMainUIBtnFuncType.VipUi;
        GameManager.LoadLevel("Game_Town2");
    }
}
