using System.Collections.Generic;
using GameData;
using LitJson;
using SerData;

/// <summary>
/// The player's soldiers as last known on this device (PlayerData saves them here when the server
/// sends them), so the town can count its population before the next reply.
/// </summary>
public class SRoleData : PlayerStoreData
{
    public SRoleData(string account, string server)
        : base(account, server)
    {
    }

    protected override PlayerPrefsKey Prefix
    {
        get { return PlayerPrefsKey.Role; }
    }

    /// <summary>The saved soldiers, or null when none were saved.</summary>
    public List<BlackHeroData> GetUnitData()
    {
        string str;
        if (!TryGetString("units", out str) || string.IsNullOrEmpty(str))
        {
            return null;
        }
        var sers = JsonMapper.ToObject<List<SerBlackHeroData>>(str);
        if (sers == null)
        {
            return null;
        }
        var res = new List<BlackHeroData>();
        foreach (var ser in sers)
        {
            res.Add(new BlackHeroData(new BlackHeroBattleData(ser)));
        }
        return res;
    }

    public void SetUnitData(IEnumerable<BlackHeroData> units)
    {
        var sers = new List<SerBlackHeroData>();
        foreach (var unit in units)
        {
            sers.Add(unit.BattleData.ToSer());
        }
        SetString("units", JsonMapper.ToJson(sers));
    }
}
