using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;

/// <summary>
/// The items of one loaded table, keyed by ID, in row order. Kept in a public field so its JSON
/// (and the MD5 that ConfigManager takes of it) is the same each time.
/// </summary>
public class GameConfigData
{
    public Dictionary<string, ConfigItem> Items = new Dictionary<string, ConfigItem>();

    /// <summary>
    /// A repeated ID keeps the later row.
    /// </summary>
    public void Init(List<ConfigItem> items)
    {
        Items.Clear();
        if (items == null)
        {
            return;
        }
        foreach (ConfigItem item in items)
        {
            if (item != null && item.ID != null)
            {
                Items[item.ID] = item;
            }
        }
    }

    /// <summary>
    /// Null when the ID is missing or the item is not a T.
    /// </summary>
    public T Get<T>(string id) where T : ConfigItem
    {
        ConfigItem item;
        if (id != null && Items.TryGetValue(id, out item))
        {
            return item as T;
        }
        return null;
    }
}
