/*
 * When the type14 flag is 1, shows the end time stored in config 14. Its two buttons close the
 * popup after switching to the VIP screen or the main UI.
 */
using LitJson;
using UnityEngine;
using System.Text;

public class RechargeReward : PopUIPanel
{
    public UILabel Time;
    public void Show()
    {
        if (LocalStoreData.SOperator.GetInt("type14") == 1)
        {
            var res1 = LocalStoreData.SOperator.GetString("BussinessData14");
            ConfigBussinessDataRes Bussines1 = LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(res1, true);
            OnGetBussinessDataRes(Bussines1);
        }
    }

    private void OnGetBussinessDataRes(ConfigBussinessDataRes obj)
    {
        // The end time is shown as the stored string, with no formatting.
        Time.text = obj.infos.endTime;
    }

    public void OnBrtClickRecharge()
    {
        GameUIManager.Show(EmMainUIBtnFuncType.VipUi);
        Close();
    }

    public void OnBrtClickClose()
    {
        GameUIManager.Show(EmMainUIBtnFuncType.MainUI);
        Close();
    }
}
