/*
 * Base for battle support data: keeps a list of black heroes and hands out the first hero of a
 * type that still has units. On DoSupport it spends one unit and notifies scripts on the same
 * GameObject through SendMessage. Subclasses fill BlackHeros in Init.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BattleUIDataCommon : MonoBehaviour
{
    public abstract void Init(params object[] args);
    public List<GameData.BlackHeroData> BlackHeros { get; set; }

    public virtual GameData.BlackHeroData TrySupportBlackHero(int type)
    {
        // Returns the first hero of the type whose Count is above 0, or null.
        foreach (var data in BlackHeros)
        {
            if (data.BattleData.HeroType == type &&
                data.BattleData.Count > 0)
            {
                return data;
            }
        }
        return null;
    }
    /// <summary>
    /// Only black hero battle data with Count above 0 is spent; otherwise nothing changes and no
    /// message is sent.
    /// </summary>
    public virtual void DoSupport(int type, GameData.HeroBattleData data)
    {
        var bdata = data as GameData.BlackHeroBattleData;

        if (bdata == null)
        {
            return;
        }
        if (bdata.Count <= 0)
        {
            return;
        }
        bdata.Count--;
        MsgSend(type);
    }
    /// <summary>
    /// 输入输出接口的简单写法
    /// </summary>
    /// <param name="type"></param>
    protected void MsgSend(int type)
    {
        // Type 0 sends UpdateRedHero with no argument, and any other type sends UpdateHeroCount
        // with the type; a missing receiver is not an error.
        if (type == 0)
        {
            SendMessage("UpdateRedHero", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendMessage("UpdateHeroCount", type, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Count of the first hero of the type, or 0 when there is none.
    /// </summary>
    public int GetHeroCount(int type)
    {
        foreach (var data in BlackHeros)
        {
            if (data.BattleData.HeroType == type)
            {
                return data.BattleData.Count;
            }
        }
        return 0;
    }
}
