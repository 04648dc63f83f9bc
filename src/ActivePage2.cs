/*
 * Shows the spending activity page. When the type18 flag is 1, it reads the stored activity config
 * and the progress stored under "type1_4". It then shows the end time and adds one reward row per
 * config entry under Grid2, lowest done_value first. The rule button shows localized rule text,
 * and the recharge button opens the town scene's VIP screen.
 */
#region using

using System.Collections.Generic;
using GameData;
using LitJson;
using UnityEngine;
using System.Linq;

#endregion
//消费
public class ActivePage2 : ActivityPagePanel
{
    public GameObject Control18;

    public UIGrid Grid2;

    public UILabel EndTime2;

    protected override void InitActive()
    {
        if (LocalStoreData.SOperator.GetInt("type18") == 1)
        {
            var data = JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData" + 18));
            // Without the progress key, neither the end time nor any rows are shown.
            if (LocalStoreData.SOperator.HasKey(string.Format("type{0}_{1}", 1, 4)))
            {
                var info = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString(string.Format("type{0}_{1}", 1, 4)));
                OnGetBussinessInfo18(data, info);
            }
        }
    }

    private void OnGetBussinessInfo18(ConfigBussinessDataRes obj, BussinessInfoRes obj2)
    {
        // Only the first ten characters of endTime are shown.
        EndTime2.text = string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage2.cs_0") + "：  " + obj.infos.endTime.Substring(0, 10);
        if (obj.config != null)
        {
            List<BussinessInfoConfig> infoconfig = obj.config.Values.ToList();
            infoconfig.Sort((x1, x2) => x1.done_value.CompareTo(x2.done_value));
            foreach (var config in infoconfig)
            {
                var go = Instantiate(Control18);
                go.transform.parent = Grid2.transform;
                go.transform.localScale = Vector3.one;
                // Each row is parented to the grid with unit scale and a z of -1.
                go.transform.localPosition = new Vector3(0, 0, -1);
                var comp = go.GetComponent<Active2>();
                comp.Show(config, obj.rewards, obj2);
                var forward = go.GetComponent<UIForwardEvents>();
                // Row events go to the grid's parent object.
                forward.target = Grid2.transform.parent.gameObject;
            }
        }
    }

    public void OnBrtClickRule()
    {
        // The rule text is built from five localized fragments joined with full-width punctuation.
        var tip = string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage2.cs_1") + "，" + LocalizationManager.Instance.GATData.Get("ActivePage2.cs_2") + "。" + LocalizationManager.Instance.GATData.Get("ActivePage2.cs_3") + "：" + LocalizationManager.Instance.GATData.Get("ActivePage2.cs_4") + "。" + LocalizationManager.Instance.GATData.Get("ActivePage2.cs_5") + "。";
        var uiManager = AppRoot.GetInstance<GameUIManager>();
        uiManager.ShowRule(tip);
    }

    public void OnBrtClickRecharge()
    {
        // TownControl.Arg is set before Game_Town2 is loaded.
        TownControl.Arg = EmMainUIBtnFuncType.VipUi;
        GameManager.LoadLevel("Game_Town2");
    }
}
