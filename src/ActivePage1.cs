/*
 * Shows the recharge activity page. When the stored flag for type15 is 1, it parses the activity
 * config and the player's progress from local storage. It then shows the end time and recharged
 * amount and adds one reward row per config entry under Grid1. The rule button opens a rule popup,
 * and the recharge button goes to the town scene's VIP screen.
 */
#region using

using System.Collections.Generic;
using GameData;
using LitJson;
using UnityEngine;
using System.Linq;

#endregion
//充值
public class ActivePage1 : ActivityPagePanel
{
    public UIImageLabel Gold2;

    public UILabel EndTime1;

    public GameObject Control15;

    public UIGrid Grid1;

    protected override void InitActive()
    {
        if (LocalStoreData.SOperator.GetInt("type15") == 1)
        {
            var data = JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData" + 15));
            // Rows are built only when the progress key, formatted as "type1_4", is also present.
            if (LocalStoreData.SOperator.HasKey(string.Format("type{0}_{1}", 1, 4)))
            {
                var info = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString(string.Format("type{0}_{1}", 1, 4)));
                OnGetBussinessInfo15(data, info);
            }
        }
    }

    private void OnGetBussinessInfo15(ConfigBussinessDataRes obj , BussinessInfoRes obj2)
    {
        // Only the first ten characters of endTime are shown.
        EndTime1.text = string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage1.cs_0") + "：  "+ obj.infos.endTime.Substring(0, 10);
        Gold2.Text = obj2.c_recharge.ToString();
        if (obj.config != null)
        {
            List<BussinessInfoConfig> infoconfig = obj.config.Values.ToList();
            // Rows are sorted by ascending done_value, so the lowest target comes first.
            infoconfig.Sort((x1, x2) => x1.done_value.CompareTo(x2.done_value));
            foreach (var config in infoconfig)
            {
                var go = Instantiate(Control15);
                go.transform.parent = Grid1.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(0, 0, -1);
                var comp = go.GetComponent<Active1>();
                comp.Show(config, obj.rewards, obj2);
                var forward = go.GetComponent<UIForwardEvents>();
                // Each row forwards its events to the grid's parent object.
                forward.target = Grid1.transform.parent.gameObject;
            }
        }
    }

    public void OnBrtClickRule()
    {
        // The rule text is joined from localized fragments with full-width punctuation between
        // them.
        var tip = string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage1.cs_1") + "！" + LocalizationManager.Instance.GATData.Get("ActivePage1.cs_2") + "，" + LocalizationManager.Instance.GATData.Get("ActivePage1.cs_3") + "。" + LocalizationManager.Instance.GATData.Get("ActivePage1.cs_2") + string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage1.cs_5") + string.Empty;
        var uiManager = AppRoot.GetInstance<GameUIManager>();
        uiManager.ShowRule(tip);
    }

    public void OnBrtClickRecharge()
    {
        // The VIP target is stored in TownControl.Arg before the scene load starts.
        TownControl.Arg = EmMainUIBtnFuncType.VipUi;
        GameManager.LoadLevel("Game_Town2");
    }
}
