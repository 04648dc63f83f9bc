using System;
using System.Collections.Generic;
using SerData;

/// <summary>
/// Reply to starting the special battle: its state.
/// </summary>
public class SpecialStartRes : GameResponseBase
{
    public SpecialLastInfo redCliff;
}
