/*
 * Death state the same as DeathAction except that it skips the death animation.
 */
using UnityEngine;

class DeathActionBoom : DeathAction
{
    public override bool NeedAni
    {
        get
        {
            return false;
        }
    }
}
