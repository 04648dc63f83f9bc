/*
 * Hides its object on enable unless the cached login info, its server and its play switch all
 * exist and GameSwitchManager.TreasureCave is true. The null checks only gate that call, and the
 * flag itself is read from GameSwitchManager.
 */
using UnityEngine;

public class SwitchPrecious : MonoBehaviour {

    private bool PreciousKey;

    public void OnEnable()
    {
        CheckSwitch();
    }

    private void CheckSwitch()
    {
        PreciousKey = false;
        if (CacheData.Tencent_Logininfo != null && CacheData.Tencent_Logininfo.Server != null
            && CacheData.Tencent_Logininfo.Server.play_switch != null)
        {
            if (GameSwitchManager.TreasureCave)
            {
                PreciousKey = true;
            }
        }
        if (!PreciousKey)
        {
            this.gameObject.SetActive(false);
        }
    }

}
