/*
 * Fills a config item from one split row by reflection. Init sets the ID and starts a shared
 * column counter. FillFields advances that counter across the class chain and into nested objects,
 * and Convert turns each cell into the field's type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace LinKingLib.ScriptCommon.Datas
{
    /// <summary>
    /// An item with no Init of its own: column 0 is the ID, and the public fields that subclasses
    /// declare take the next columns in declaration order (base class fields first). A field of a
    /// nested [Serializable] class takes as many columns as that class has public fields; a list or
    /// array field takes one column split at ','. Empty cells leave the field at its default.
    /// </summary>
    [Serializable]
    public class GenerateConfigItem : ConfigItem
    {
        public override void Init(string[] contents)
        {
            ID = contents[0];
            int column = 1;
            // Stopping at GenerateConfigItem keeps its own fields and those of its bases out of
            // the walk.
            FillFields(this, GetType(), typeof(GenerateConfigItem), contents, ref column);
        }

        private static void FillFields(object target, Type type, Type stopAt, string[] contents, ref int column)
        {
            var chain = new List<Type>();
            // The chain is built from the bottom up with Insert(0), so base classes come first;
            // nested types pass null and walk up to object.
            for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
            {
                FieldInfo[] fields = t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                foreach (FieldInfo field in fields)
                {
                    // A short row ends the walk, leaving the remaining fields at their current
                    // values.
                    if (column >= contents.Length)
                    {
                        return;
                    }
                    Type ft = field.FieldType;
                    if (IsNested(ft))
                    {
                        // A nested instance that already exists is filled in place; a null one is
                        // created first. Example: fields Lv, R {Id, Num}, Name with the row
                        // x,5,7,2,foo give ID x, Lv 5, R.Id 7, R.Num 2 and Name foo.
                        object nested = field.GetValue(target) ?? Activator.CreateInstance(ft);
                        FillFields(nested, ft, null, contents, ref column);
                        field.SetValue(target, nested);
                        continue;
                    }
                    string cell = contents[column++];
                    if (!string.IsNullOrEmpty(cell))
                    {
                        field.SetValue(target, Convert(cell, ft));
                    }
                }
            }
        }

        private static bool IsNested(Type t)
        {
            // Any class with a parameterless constructor counts as nested, so a class type with no
            // public fields takes no column.
            return t.IsClass && t != typeof(string) && !t.IsArray && !typeof(IList).IsAssignableFrom(t)
                && t.GetConstructor(Type.EmptyTypes) != null;
        }

        private static object Convert(string cell, Type type)
        {
            if (type == typeof(string))
            {
                return cell;
            }
            if (type.IsEnum)
            {
                // Enum cells are trimmed and matched ignoring case; an unknown name throws.
                return Enum.Parse(type, cell.Trim(), true);
            }
            if (type == typeof(bool))
            {
                string s = cell.Trim();
                // Only 1, or true in any case, gives true; every other text is false.
                return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
            }
            if (type.IsArray || typeof(IList).IsAssignableFrom(type))
            {
                Type elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                // Parts aren't trimmed here. Number parts are trimmed by the final branch, string
                // parts keep their spaces, and an empty part, as in 1,,2, throws for a number
                // type.
                string[] parts = cell.Split(',');
                if (type.IsArray)
                {
                    Array arr = Array.CreateInstance(elem, parts.Length);
                    for (int i = 0; i < parts.Length; i++)
                    {
                        arr.SetValue(Convert(parts[i], elem), i);
                    }
                    return arr;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (string part in parts)
                {
                    list.Add(Convert(part, elem));
                }
                return list;
            }
            // The invariant culture makes 1.5 parse the same under every device locale; text that
            // doesn't fit the type throws out of Init.
            return System.Convert.ChangeType(cell.Trim(), type, CultureInfo.InvariantCulture);
        }
    }
}
