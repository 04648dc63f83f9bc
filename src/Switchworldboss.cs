/*
 * Hides its object on enable unless the cached login info's server play switch has worldBoss equal
 * to 1. A missing login info, server or play switch counts as off, and nothing here activates the
 * object again.
 */
using UnityEngine;

public class Switchworldboss : MonoBehaviour {


    public void OnEnable()
    {
        CheckSwitch();
    }

    private void CheckSwitch()
    {
        bool key = false;
        if (CacheData.Tencent_Logininfo != null && CacheData.Tencent_Logininfo.Server!=null
            && CacheData.Tencent_Logininfo.Server.play_switch!=null)
        {
            if (CacheData.Tencent_Logininfo.Server.play_switch.worldBoss == 1)
            {
                key = true;
            }
        }
        if (!key)
        {
            this.gameObject.SetActive(false);
        }
    }
}
