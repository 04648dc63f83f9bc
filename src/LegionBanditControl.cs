/*
 * Clicking opens the bandit panel through the UI manager, passing the remaining count cached in
 * CacheData.
 */
using UnityEngine;
using LinKingLib;

public class LegionBanditControl : MonoBehaviour
{
    #region
    public void OnBtnClick()
    {
        GameUIManager gameUI = AppRoot.GetInstance<GameUIManager>();
        CacheData cacheData = AppRoot.GetInstance<CacheData>();
        gameUI.ShowShanZei(cacheData.CateranCount);
    }
    #endregion
}
