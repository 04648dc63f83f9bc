/*
 * Tags a config class with an EmCfgType, stored in the base attribute as its int value and cast
 * back by CfgType.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

/// <summary>
/// 配置类型
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class CfgTypeAttribute : ConfigTypeAttribute
{
    public CfgTypeAttribute(EmCfgType type) : base((int)type)
    {
    }
    public EmCfgType CfgType { get { return (EmCfgType)this.Type; } }
}
