using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One event of an arena fight log (ArenaFightLog.Log: frame -> events). An event is a list whose
/// first item names its kind ("atk", "sSk", "buf", ...) and whose next items are its values, as
/// LitJson or the server gave them (numbers, text, nested lists). attRole is always item 1: the
/// role id ("A..." left, otherwise right) the event belongs to.
/// </summary>
public abstract class ArenaLogEntry
{
    public string attRole;

    protected ArenaLogEntry(List<object> item)
    {
        attRole = Text(item, 1);
    }

    protected static object At(IList item, int index)
    {
        return item != null && index < item.Count ? item[index] : null;
    }

    protected static string Text(IList item, int index)
    {
        object value = At(item, index);
        return value == null ? string.Empty : value.ToString();
    }

    protected static int Int(IList item, int index)
    {
        object value = At(item, index);
        if (value == null)
        {
            return 0;
        }
        int ret;
        if (int.TryParse(value.ToString(), out ret))
        {
            return ret;
        }
        double d;
        return double.TryParse(value.ToString(), System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture, out d) ? (int)d : 0;
    }

    protected static bool Bool(IList item, int index)
    {
        string value = Text(item, index).ToLowerInvariant();
        return value == "true" || (value != "false" && value != "" && value != "0");
    }

    /// <summary>
    /// The nested lists at index (each one a hit: [hurtRole, hurtHp, isDead]).
    /// </summary>
    protected static List<IList> Lists(IList item, int index)
    {
        var ret = new List<IList>();
        var all = At(item, index) as IEnumerable;
        if (all == null || all is string)
        {
            return ret;
        }
        foreach (object one in all)
        {
            var list = ToList(one);
            if (list != null)
            {
                ret.Add(list);
            }
        }
        return ret;
    }

    private static IList ToList(object value)
    {
        var list = value as IList;
        if (list != null)
        {
            return list;
        }
        var all = value as IEnumerable;
        if (all == null || value is string)
        {
            return null;
        }
        var ret = new List<object>();
        foreach (object one in all)
        {
            ret.Add(one);
        }
        return ret;
    }

    /// <summary>
    /// One hit inside a skill or buff event: who takes it, how much hp it costs (0: missed) and
    /// whether it kills.
    /// </summary>
    public class Hurt
    {
        public string hurtRole;
        public int hurtHp;
        public bool isDead;

        public Hurt(IList item)
        {
            hurtRole = Text(item, 0);
            hurtHp = Int(item, 1);
            isDead = Bool(item, 2);
        }
    }

    protected static List<Hurt> Hurts(IList item, int index)
    {
        var ret = new List<Hurt>();
        foreach (IList one in Lists(item, index))
        {
            ret.Add(new Hurt(one));
        }
        return ret;
    }
}
