using System.Collections.Generic;

/// <summary>
/// The player's saved team on this device: the hero ids, kept as one comma-joined string.
/// </summary>
public class STeamData : PlayerStoreData
{
    public STeamData(string account, string server)
        : base(account, server)
    {
    }

    protected override PlayerPrefsKey Prefix
    {
        get { return PlayerPrefsKey.Team; }
    }

    /// <summary>The saved hero ids; empty when nothing is saved.</summary>
    public List<int> GetTeam()
    {
        var res = new List<int>();
        string str;
        if (TryGetString("team", out str) && !string.IsNullOrEmpty(str))
        {
            foreach (var s in str.Split(','))
            {
                int id;
                if (int.TryParse(s, out id))
                {
                    res.Add(id);
                }
            }
        }
        return res;
    }
}
