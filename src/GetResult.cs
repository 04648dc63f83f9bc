using System.Collections.Generic;

/// <summary>
/// A formula of FormulaData: a holds the row's constants, x the values of the case at hand.
/// </summary>
public delegate double GetResult(List<float> a, List<float> x);
