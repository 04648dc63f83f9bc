/*
 * Registers formula functions under code strings and declares the formula table item. The static
 * constructor replaces Formula.Funcs with this two-entry map before FormulaConfig is first used.
 */
using System;
using LinKingLib.ScriptCommon.Datas;
using System.Collections.Generic;
using System.Linq;

[CfgType(EmCfgType.FormulaData)]
public class FormulaConfig : ConfigData<FormulaConfigItem> {

    static FormulaConfig()
    {
        Formula.Funcs = new Dictionary<string, GetResult> {
            { "1101", Formula.MulityEquation },
            { "1201", BattleDmgLevelAppend }
        };
    }

    static double BattleDmgLevelAppend(List<float> a, List<float> x)
    {
        // Clamps a[2] + (x[1] - x[2]) / a[3] between a[0] and a[1], multiplies by x[0] and
        // truncates toward zero. For example, a = {0.5, 2, 1, 10} and x = {100, 15, 5} give 1 + 1
        // = 2, which stays 2 after clamping, so the result is 200.
        return (int)(x[0] * Math.Max(a[0], Math.Min(a[1], a[2] + (x[1] - x[2]) / a[3])));
    }
}

[Serializable]
[CfgType(EmCfgType.FormulaData)]
public class FormulaConfigItem : ConfigItem
{
    public string FormulaType;
    public List<float> Args = new List<float>();
    public override void Init(string[] contents)
    {

    }
   
}
