/*
 * Fills one hero slot in the camp info grid. Show decides visibility and content from whether the
 * player already owns the hero, the camp level and infoUp; a nonzero infoUp previews the next camp
 * level. A visible slot shows the model's icon and name. It also shows either the new marker, when
 * the hero opens exactly at the evaluated level, or the highest recruit level for that level from
 * GetSoliderCanMaxLv.
 */
using UnityEngine;
using GameData;

public class Building_info_controll : MonoBehaviour {

    public UISprite Spr_new;
    public UISprite Spr_icon;
    public UILabel Lab_name;
    public UILabel Lab_lv;

    public void Show(int campLv, HeroOpenConfigItem cfgData, int infoUp) {
        BlackHeroData curData = PlayerData.GetBlackHero(cfgData.ID);
        if (curData == null) {//未解锁
            // tempLv is the level tested against: campLv, or campLv + 1 in preview. E.g. campLv 4,
            // infoUp 1 and OpenLevelNeed 5 give tempLv 5, so the hero is shown with the new
            // marker.
            int tempLv = 0;
            if (infoUp == 0) {
                tempLv = campLv;
            }
            else {
                tempLv = campLv + 1;
            }
            if (cfgData.OpenLevelNeed > tempLv) {
                // An unowned hero that needs more than tempLv is hidden, and the rest of the slot
                // is left as it was.
                gameObject.SetActive(false);
            }
            else {
                //显示武将能招募到的最高等级
                if (infoUp == 0) {
                    int maxLv = GetSoliderCanMaxLv(cfgData.ID, campLv);
                    // Opening exactly at this camp level shows the new marker instead of a level
                    // label.
                    if (cfgData.OpenLevelNeed == campLv) {
                        Spr_new.enabled = true;
                        Lab_lv.enabled = false;
                    }
                    else {
                        Spr_new.enabled = false;
                        Lab_lv.enabled = true;
                        Lab_lv.text = "Lv" + maxLv;
                    }
                    ModelConfigItem modelCfg = ConfigManager.GetConfig<ModelConfigItem>(cfgData.ID);
                    // Building_info passes only configs whose model config exists and is open, so
                    // this lookup has a result when called from there.
                    Spr_icon.spriteName = modelCfg.DefaultModel;
                    Lab_name.text = modelCfg.Name;
                    gameObject.SetActive(true);
                }
                else {
                    // Preview path: the recruit cap and the new-marker test both use campLv + 1.
                    int maxLv = GetSoliderCanMaxLv(cfgData.ID, campLv + 1);
                    if (cfgData.OpenLevelNeed == campLv + 1) {
                        Spr_new.enabled = true;
                        Lab_lv.enabled = false;
                    }
                    else {
                        Spr_new.enabled = false;
                        Lab_lv.enabled = true;
                        Lab_lv.text = "Lv" + maxLv;
                    }
                    //武将信息
                    ModelConfigItem modelCfg = ConfigManager.GetConfig<ModelConfigItem>(cfgData.ID);
                    Spr_icon.spriteName = modelCfg.DefaultModel;
                    Lab_name.text = modelCfg.Name;
                    gameObject.SetActive(true);
                }
            }
        }
        else {//已解锁
            if (infoUp == 0) {//大本营未升级
                // An owned hero is hidden if it needs more than the current camp level. This check
                // uses campLv even when infoUp is set.
                if (cfgData.OpenLevelNeed > campLv) {
                    gameObject.SetActive(false);
                }
                else {
                    // Always true after the check above.
                    if (cfgData.OpenLevelNeed <= campLv) {
                        //显示武将能招募到的最高等级
                        int maxLv = GetSoliderCanMaxLv(cfgData.ID, campLv);
                        if (cfgData.OpenLevelNeed == campLv) {
                            Spr_new.enabled = true;
                            Lab_lv.enabled = false;
                        }
                        else {
                            Spr_new.enabled = false;
                            Lab_lv.enabled = true;
                            Lab_lv.text = "Lv" + maxLv;
                        }
                        //武将信息
                        ModelConfigItem modelCfg = ConfigManager.GetConfig<ModelConfigItem>(cfgData.ID);
                        Spr_icon.spriteName = modelCfg.DefaultModel;
                        Lab_name.text = modelCfg.Name;
                        gameObject.SetActive(true);
                    }
                }
            }
            else {//大本营升级
                //当前解锁的武将可能只有大本营等级达到了解锁等级，但武将招募等级还不能继续在上升，因此Spr_new状态保持不变                   
                if (cfgData.OpenLevelNeed > campLv) {
                    gameObject.SetActive(false);
                }
                else {
                    if (cfgData.OpenLevelNeed <= campLv) {
                        // Here OpenLevelNeed is at most campLv, so the equality with campLv + 1
                        // cannot hold. This branch therefore always shows the recruit cap for
                        // campLv + 1.
                        int maxLv = GetSoliderCanMaxLv(cfgData.ID, campLv + 1);
                        if (cfgData.OpenLevelNeed == campLv + 1) {
                            Spr_new.enabled = true;
                            Lab_lv.enabled = false;
                        }
                        else {
                            Spr_new.enabled = false;
                            Lab_lv.enabled = true;
                            Lab_lv.text = "Lv" + maxLv;
                        }                                             
                        //武将信息
                        ModelConfigItem modelCfg = ConfigManager.GetConfig<ModelConfigItem>(cfgData.ID);
                        Spr_icon.spriteName = modelCfg.DefaultModel;
                        Lab_name.text = modelCfg.Name;
                        gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    int GetSoliderCanMaxLv(string soliderId, int camplv) {
        // The limit config is keyed by camp level, and each of the six known hero IDs reads its
        // own lvMax field. An unknown ID or a missing config returns 0, which Show would display
        // as Lv0.
        SoliderLevelLimitConfigItem cfgItem = ConfigManager.GetConfig<SoliderLevelLimitConfigItem>(camplv);
        if (cfgItem != null) {
            switch (soliderId) {
                case "4100001":
                    return cfgItem.lvMax_1;
                case "4100002":
                    return cfgItem.lvMax_2;
                case "4100003":
                    return cfgItem.lvMax_3;
                case "4100004":
                    return cfgItem.lvMax_4;
                case "4100005":
                    return cfgItem.lvMax_5;
                case "4100006":
                    return cfgItem.lvMax_6;
            }
        }
        return 0;
    }
}
