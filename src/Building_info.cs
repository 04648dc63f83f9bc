/*
 * Runs only for the building named 103001. It waits for hero data, then fills the Bnc slots in
 * order with each hero-open config whose model config exists and is open, passing the building
 * level and the infoUp flag. Finally it re-lays out the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Building_info : MonoBehaviour {
    public Building_info_controll[] Bnc;
    public UIGrid Grid_103001;

    private int m_infoUp = 0;

    public void Show(int infoUp = 0) {
        if (name == "103001") {
            m_infoUp = infoUp;
            StartCoroutine(OnWaitHero());          
        }
    }

    IEnumerator OnWaitHero() {
        yield return StartCoroutine(PlayerData.WaitGetHero());
        int camplv = LocalStoreData.SBuilding.GetBuildingLevel("103001");
        HeroOpenConfig cfgs = ConfigManager.GetConfigs<HeroOpenConfig>();
        int num = 0;
        foreach (HeroOpenConfigItem cfg in cfgs.Datas) {
            ModelConfigItem modelData = ConfigManager.GetConfig<ModelConfigItem>(cfg.ID);
            if (modelData == null || modelData.IsOpen == 0) {
                continue;
            }
            // num advances only for configs that pass the filter, so Bnc needs at least that many
            // slots; slots past num are left untouched.
            Bnc[num].Show(camplv, cfg, m_infoUp);
            num++;
        }
        Grid_103001.Reposition();
    }
}
