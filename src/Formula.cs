using System.Collections.Generic;

/// <summary>
/// The game's formulas by FormulaData type id (FormulaConfig fills the table).
/// </summary>
public static class Formula
{
    public static Dictionary<string, GetResult> Funcs = new Dictionary<string, GetResult>();

    /// <summary>
    /// A polynomial in x[0] with coefficients a, lowest power first: a[0] + a[1]*x + a[2]*x^2 ...
    /// E.g. a = {1, 2, 3}, x = {2} gives 1 + 4 + 12 = 17.
    /// </summary>
    public static double MulityEquation(List<float> a, List<float> x)
    {
        double result = 0;
        double power = 1;
        double value = x.Count > 0 ? x[0] : 0;
        for (int i = 0; i < a.Count; i++)
        {
            result += a[i] * power;
            power *= value;
        }
        return result;
    }
}
