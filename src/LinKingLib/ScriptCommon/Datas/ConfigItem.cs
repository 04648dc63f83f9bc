using System;

namespace LinKingLib.ScriptCommon.Datas
{
    /// <summary>
    /// One row of a config table. ID is the row key that ConfigManager.GetConfig looks up.
    /// </summary>
    [Serializable]
    public class ConfigItem
    {
        public string ID;

        /// <summary>
        /// Fills the item from one row of the table; the default only reads the key in column 0.
        /// </summary>
        public virtual void Init(string[] contents)
        {
            ID = contents[0];
        }
    }
}
