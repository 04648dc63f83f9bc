/*
 * Shows the visit activity page. When the type19 flag is 1 and progress is stored under "type1_4",
 * it shows the end time and adds one reward row per config entry under Grid4. The rule button
 * shows a fixed Japanese rule text. The visit button sends players of level 5 or higher to the
 * town scene's lottery screen and shows a level message to anyone lower.
 */
#region using

using System.Collections.Generic;
using GameData;
using LitJson;
using UnityEngine;
using System.Linq;

#endregion
//拜访
public class ActivePage4 : ActivityPagePanel
{
    public GameObject Control19;

    public UIGrid Grid4;

    public UILabel EndTime4;

    protected override void InitActive()
    {
        if (LocalStoreData.SOperator.GetInt("type19") == 1)
        {
            var data = JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData" + 19));
            if (LocalStoreData.SOperator.HasKey(string.Format("type{0}_{1}", 1, 4)))
            {
                var info = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString(string.Format("type{0}_{1}", 1, 4)));
                OnGetBussinessInfo19(data, info);
            }
        }
    }

    private void OnGetBussinessInfo19(ConfigBussinessDataRes obj, BussinessInfoRes obj2)
    {
        // Only the first ten characters of endTime are shown.
        EndTime4.text = string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage4.cs_0") + "：  " + obj.infos.endTime.Substring(0, 10);
        if (obj.config != null)
        {
            List<BussinessInfoConfig> infoconfig = obj.config.Values.ToList();
            // Unlike the other pages, rows here are ordered by ascending is_daily rather than by
            // done_value.
            infoconfig.Sort((x1, x2) => x1.is_daily.CompareTo(x2.is_daily));
            foreach (var config in infoconfig)
            {
                var go = Instantiate(Control19);
                go.transform.parent = Grid4.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(0, 0, -1);
                var comp = go.GetComponent<Active4>();
                // These rows get no UIForwardEvents target.
                comp.Show(config, obj.rewards, obj2);
            }
        }
    }

    public void OnBrtClickRule()
    {
        var tip = "イベント期間に、名将訪問または賢者訪問が一定の回数に達すると報酬がもらえます。";
        var uiManager = AppRoot.GetInstance<GameUIManager>();
        uiManager.ShowRule(tip);
    }

    public void OnBrtClickBf()
    {
        // Players below level 5 get a message built from two localized fragments with "5" placed
        // between them.
        if (PlayerData.Lv < 5)
        {
            AppRoot.GetInstance<GameUIManager>().ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage4.cs_3") + "5" + LocalizationManager.Instance.GATData.Get("ActivePage4.cs_4") + string.Empty);
        }
        else
        {
            // The lottery target is stored before the scene load.
            TownControl.Arg = EmMainUIBtnFuncType.Lottery;
            GameManager.LoadLevel("Game_Town2");
        }
    }
}
