using System.Collections.Generic;

namespace LinKingLib.ScriptCommon.Datas
{
    /// <summary>
    /// A table whose rows are items of type T. The items are made once, on first use, so the table's
    /// Datas and the lookups by id share the same objects.
    /// </summary>
    public class ConfigData<T> : ConfigData where T : ConfigItem, new()
    {
        private List<T> m_datas;

        public List<T> Datas
        {
            get
            {
                if (m_datas == null)
                {
                    var list = new List<T>();
                    if (Rows != null)
                    {
                        foreach (string[] row in Rows)
                        {
                            if (row == null || row.Length == 0)
                            {
                                continue;
                            }
                            var item = new T();
                            item.Init(row);
                            list.Add(item);
                        }
                    }
                    m_datas = list;
                }
                return m_datas;
            }
        }

        public override List<ConfigItem> GetItems()
        {
            return new List<ConfigItem>(Datas);
        }
    }
}
