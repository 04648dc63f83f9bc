/*
 * Hides its object on enable unless the cached login info carries a server play switch whose
 * leagueBattle equals 1. A missing login info, server or play switch counts as off, and nothing
 * here activates the object again.
 */
using UnityEngine;

public class IconSwitch : MonoBehaviour
{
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
            if (CacheData.Tencent_Logininfo.Server.play_switch.leagueBattle == 1)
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
