using System.Collections.Generic;
using UnityEngine;

namespace LinKingLib.ScriptCommon.Datas
{
    /// <summary>
    /// A config table as the asset holds it: one string array per row, columns as the item's Init
    /// reads them.
    /// </summary>
    public abstract class ConfigData : ScriptableObject
    {
        public List<string[]> Rows = new List<string[]>();

        /// <summary>
        /// The table's items, one per row.
        /// </summary>
        public abstract List<ConfigItem> GetItems();
    }
}
