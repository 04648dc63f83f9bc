using System;

namespace LinKingLib.ScriptCommon.Datas
{
    /// <summary>
    /// Names the table kind of a config class as a number; games wrap it with their own enum.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigTypeAttribute : Attribute
    {
        public int Type { get; private set; }

        public ConfigTypeAttribute(int type)
        {
            Type = type;
        }
    }
}
