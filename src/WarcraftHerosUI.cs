/*
 * Hero-picking panel. When shown, it waits until the game is ready and hero data is loaded, then
 * initializes and fills the hero list. Confirm stores the checked hero, if any, as
 * CacheData.CurrentWarcraftRedHeroData and reports it through ChangeRedHeroData. Close reports the
 * current hero again, replacing any change made by clicks in the list. Both then close the panel.
 */
using UnityEngine;
using SelleTra.Warcraft;

using System.Collections;
using System.Collections.Generic;
using GameData;

public class WarcraftHerosUI: SUIMaskPanel {
    public WarcraftHeroList mWarcraftHeroList;
    public WarcraftHerosUI() {

    }

    internal void OnDestroy() {
        
    }

    internal override void Awake() {
        Init();
        base.Awake();
    }

    void Init() {
        
    }

    public override void OnUIShow(object[] args) {
        StartCoroutine(InitInfo());
        base.OnUIShow(args);
    }

    IEnumerator InitInfo() {
        while (!GameManager.GameReady) {
            // Yields once per frame until GameManager.GameReady is true.
            yield return 1;
        }

        yield return StartCoroutine(PlayerData.WaitGetHero());
        // FillData sorts this list in place.
        List<RedHeroData> redHeroDatas = PlayerData.GetAllRedHeros();
        if (mWarcraftHeroList != null) {
            mWarcraftHeroList.Init();
            mWarcraftHeroList.FillData(redHeroDatas);
        }
    }

    internal void OnConfrimBtnClick(GameObject sender) {
        if (mWarcraftHeroList != null) {
            RedHeroData redHeroData = mWarcraftHeroList.GetCheckedHeroData();
            if (redHeroData != null) {
                CacheData.CurrentWarcraftRedHeroData = redHeroData;
            }
            // Reports the choice even when no hero was checked, so ChangeRedHeroData may receive
            // null here.
            CacheData.ChangeRedHeroData(redHeroData);
        }
        OnClose();
    }

    void OnConCloseBtnClick(GameObject sender) {
        if (mWarcraftHeroList != null) {
            // Sends the stored current hero back through ChangeRedHeroData, replacing whatever the
            // list's clicks had sent.
            CacheData.ChangeRedHeroData(CacheData.CurrentWarcraftRedHeroData);
        }
        OnClose();
    }

    protected override void OnClose() {
        base.OnClose();
    }
}
