using System;
using System.Collections.Generic;

/// <summary>
/// An arena rival. Rank, level and power arrive as strings; form is hero id to position.
/// </summary>
public class DefRoleInfo
{
    public string uid;
    public string r_name;
    public string rank;
    public string level;
    public string fighting;
    public int sex;
    public Dictionary<string, int[]> form;
}
