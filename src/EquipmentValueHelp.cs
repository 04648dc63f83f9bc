/*
 * Converts the bonuses of an equipment config row into attribute objects keyed by attribute type.
 * It also maps an attribute type back to the matching field of equipment attribute data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EquipmentValueHelp
{
    public static Dictionary<EmAttribute, BaseAttribute> GetCfgAttribute(this EquipmentConfigItem item)
    {
        Dictionary<EmAttribute, BaseAttribute> attrs = new Dictionary<EmAttribute, BaseAttribute>();
        // Only positive bonuses produce entries, so an item whose bonuses are all zero gives an
        // empty dictionary. Each type is added at most once, so Add cannot collide.
        if (item.HpMaxAdd > 0)
        {
            attrs.Add(EmAttribute.AtrHP, BaseAttribute.GenAtr(EmAttribute.AtrHP, item.HpMaxAdd));
        }
        if (item.AtkMaxAdd > 0)
        {
            attrs.Add(EmAttribute.AtrAtk, BaseAttribute.GenAtr(EmAttribute.AtrAtk, item.AtkMaxAdd));
        }
        if (item.DefAdd > 0)
        {
            attrs.Add(EmAttribute.AtrDef, BaseAttribute.GenAtr(EmAttribute.AtrDef, item.DefAdd));
        }
        if (item.HitAdd > 0)
        {
            attrs.Add(EmAttribute.AtrHit, BaseAttribute.GenAtr(EmAttribute.AtrHit, item.HitAdd));
        }
        if (item.DgeAdd > 0)
        {
            attrs.Add(EmAttribute.AtrDge, BaseAttribute.GenAtr(EmAttribute.AtrDge, item.DgeAdd));
        }
        if (item.CritAdd > 0)
        {
            attrs.Add(EmAttribute.AtrCrit, BaseAttribute.GenAtr(EmAttribute.AtrCrit, item.CritAdd));
        }
        return attrs;
    }

    /// <summary>
    /// Picks the EquipAttributeData field for the given attribute type; only the six listed types
    /// are handled.
    /// </summary>
    private static float GetAtrByType(EmAttribute atrType, EquipAttributeData equipAttributeData)
    {
        switch (atrType)
        {
            case EmAttribute.AtrAtk:
                return equipAttributeData.AtkMax;
            case EmAttribute.AtrDef:
                return equipAttributeData.Def;
            case EmAttribute.AtrHP:
                return equipAttributeData.HPMax;
            case EmAttribute.AtrHit:
                return equipAttributeData.Hit;
            case EmAttribute.AtrDge:
                return equipAttributeData.Dge;
            case EmAttribute.AtrCrit:
                return equipAttributeData.Crit;
            // Any other attribute type throws ArgumentOutOfRangeException instead of returning a
            // default value.
            default:
                throw new ArgumentOutOfRangeException("atrType");
        }
    }
}
