using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The campaign map's scene object that MapUI is wired to. It lays out the current area map's
/// normal stages (MapHardConfig rows "1" + map + "1" + stage) as MapNodeUI children named by stage
/// id, with the attacks and stars of GetAttackInfo (cached under CacheData.SelectMapName,
/// "Map_n(Clone)" as the map prefab's clone is named). A stage whose LastID is above
/// SLevel.CurLevel is locked (hidden). A click on a stage opens its pass panel ("mappassui").
/// </summary>
public class MapField : MonoBehaviour
{
    public readonly Dictionary<string, int> Stars = new Dictionary<string, int>();

    IEnumerator Start()
    {
        while (!GameManager.GameReady)
        {
            yield return null;
        }
        int map = LocalStoreData.SLevel.CurAreaMap;
        string prefix = "1" + map.ToString("00") + "1";
        BattleLevelData info = null;
        yield return StartCoroutine(AppRoot.GetInstance<NetworkManager>().GetAttackInfo(prefix, r => info = r));
        CacheData cache = AppRoot.GetInstance<CacheData>();
        cache.SelectMapName = "Map_" + map + "(Clone)";
        var client = new MapClientData();
        cache.MapData[cache.SelectMapName] = client;
        int total = 0;
        foreach (MapHardConfigItem cfg in ConfigManager.GetConfigs<MapHardConfig>().Datas)
        {
            if (!cfg.ID.StartsWith(prefix))
            {
                continue;
            }
            int atk = 0;
            BattleData bd = null;
            if (info != null && info.atkInfos != null)
            {
                info.atkInfos.TryGetValue(cfg.ID, out atk);
            }
            if (info != null && info.infos != null && info.infos.TryGetValue(cfg.ID, out bd))
            {
                Stars[cfg.ID] = bd.star;
                total += bd.star;
            }
            client.atkInfos[cfg.ID] = atk;
            var go = new GameObject(cfg.ID);
            go.transform.parent = transform;
            MapNodeUI node = go.AddComponent<MapNodeUI>();
            node.Data = cfg;
            node.attCount = atk;
            go.SetActive(cfg.LastID == 0 || cfg.LastID <= LocalStoreData.SLevel.CurLevel);
            UIEventListener.Get(go).onClick = OnNodeClick;
        }
        cache.isLoadOK = true;
        MapUI ui = GetComponentInParent<MapUI>();
        if (ui != null)
        {
            for (int i = 0; i < ui.boxUIs.Length; i++)
            {
                ui.boxUIs[i].BoxStep = i + 1; // the map prefab's chests are steps 1, 2, 3 in order
            }
            ui.ResetBoxs(total);
            ui.InitMapData(total, map);
            ui.SetSlider(false);
        }
    }

    void OnNodeClick(GameObject go)
    {
        StartCoroutine(ShowPass(go.GetComponent<MapNodeUI>()));
    }

    IEnumerator ShowPass(MapNodeUI node)
    {
        var gui = AppRoot.GetInstance<GameUIManager>();
        var uic = new SUIContainer<MapPassUI>("mappassui", 100);
        yield return StartCoroutine(gui.ShowUI(uic));
        MapPassUI pass = uic.GetPanel();
        int gkId = int.Parse(node.Data.ID);
        pass.Show(gkId);
        node.PassUI = pass;
        pass.SetMapPassData(node.Data, node);
        int star;
        Stars.TryGetValue(node.Data.ID, out star);
        pass.SetStarCount(node.Data, star);
        // The prefab's "nomal" toggle starts checked, which selects the normal difficulty.
        Transform t = pass.transform.Find("nomal");
        UICheckbox normal = t.gameObject.GetComponents<Component>().OfType<UICheckbox>().FirstOrDefault() ?? t.gameObject.AddComponent<UICheckbox>();
        normal.isChecked = true;
        pass.OnOperationSelect(normal);
    }
}
