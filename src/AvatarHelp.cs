/*
 * Builds part-name maps for a character avatar from a sex prefix, in the shape that
 * AvatarCreator.AddAvatarAllParts takes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色多部件穿模处理：包括头发不穿帽子，衣服，裤子，鞋子等
/// </summary>
public class AvatarHelp
{
    /// <summary>
    /// 按性别编号设置一个同类型的装备部件模型名
    /// 根据编号去寻找同类部件
    /// </summary>
    /// <param name="modelid">部件模型编号</param>
    /// <param name="sexname">性别值</param>
    private static void AddAvatarModel(string modelid, string sexname
        , Dictionary<EmAvatarPart, string> dic, EmAvatarPart part)
    {
        // The first character of modelid is replaced by sexname, e.g. "102000" with "2" becomes
        // "202000". An existing entry for the part is overwritten.
        modelid = sexname + modelid.Substring(1);
        if (dic.ContainsKey(part))
        {
            dic[part] = modelid;
        }
        else
        {
            dic.Add(part, modelid);
        }
    }
    /// <summary>
    /// 获取默认的角色换装部件
    /// </summary>
    private static Dictionary<EmAvatarPart, string> GetDefaultAvatarParts(string sexname)
    {
        // Six default parts, each named by the sex prefix followed by a fixed five-digit code.
        return new Dictionary<EmAvatarPart, string>
        {
            {EmAvatarPart.Face, sexname + "00000"},//脸型
            {EmAvatarPart.Head, sexname + "01000"},//头发
            {EmAvatarPart.Cloth, sexname + "02000"},//衣服
            {EmAvatarPart.Pants, sexname + "03000"},//裤子
            {EmAvatarPart.Shoes, sexname + "04000"},//鞋子
            {EmAvatarPart.Belt, sexname + "07000"},//腰带
        };
    }
}
