using System;
using System.Collections.Generic;

/// <summary>
/// One resource package the updater offers: its size in MB and whether it needs a new app.
/// </summary>
public class ResUpdateInfo
{
    public double Size;
    public bool NeedPackageUpdate;
}
