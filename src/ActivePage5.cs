/*
 * Shows the gold spending activity page. When the type17 flag is 1 and progress is stored under
 * "type1_4", it shows the end time and the amount spent from the progress field cc_gb2. It then
 * adds one reward row per config entry under Grid5, lowest done_value first. The rule and recharge
 * buttons work as on the other activity pages.
 */
#region using

using System.Collections.Generic;
using GameData;
using LitJson;
using UnityEngine;
using System.Linq;

#endregion
//元宝
public class ActivePage5 : ActivityPagePanel
{
    public GameObject Control17;

    public UIGrid Grid5;

    public UILabel EndTime5;

    public UIImageLabel CostGold2;

    protected override void InitActive()
    {
        if (LocalStoreData.SOperator.GetInt("type17") == 1)
        {
            var data = JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData" + 17));
            if (LocalStoreData.SOperator.HasKey(string.Format("type{0}_{1}", 1, 4)))
            {
                var info = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString(string.Format("type{0}_{1}", 1, 4)));
                OnGetBussinessInfo17(data, info);
            }
        }
    }

    private void OnGetBussinessInfo17(ConfigBussinessDataRes obj, BussinessInfoRes obj2)
    {
        // Only the first ten characters of endTime are shown.
        EndTime5.text = string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage5.cs_0") + "：  " + obj.infos.endTime.Substring(0, 10);
        CostGold2.Text = obj2.cc_gb2.ToString();
        if (obj.config != null)
        {
            List<BussinessInfoConfig> infoconfig = obj.config.Values.ToList();
            // Ascending done_value puts the smallest spending target first.
            infoconfig.Sort((x1, x2) => x1.done_value.CompareTo(x2.done_value));
            foreach (var config in infoconfig)
            {
                var go = Instantiate(Control17);
                go.transform.parent = Grid5.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(0, 0, -1);
                var comp = go.GetComponent<Active5>();
                comp.Show(config, obj.rewards, obj2);
                var forward = go.GetComponent<UIForwardEvents>();
                // Row events go to the grid's parent object.
                forward.target = Grid5.transform.parent.gameObject;
            }
        }
    }

    public void OnBrtClickRule()
    {
        // The rule text here is a fixed Japanese string, not a localized lookup.
        var tip = "イベント期間、累計消費が特定の元宝に達すると、報酬がもらえます。それぞれの報酬を受け取れるのは１度限りです。";
        var uiManager = AppRoot.GetInstance<GameUIManager>();
        uiManager.ShowRule(tip);
    }

    public void OnBrtClickRecharge()
    {
        // VipUi is stored in TownControl.Arg, then Game_Town2 is loaded.
        TownControl.Arg = EmMainUIBtnFuncType.VipUi;
        GameManager.LoadLevel("Game_Town2");
    }
}
