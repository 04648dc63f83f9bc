using System.Collections.Generic;

/// <summary>
/// What the client keeps of one campaign map while it is open: attacks made today per stage id.
/// </summary>
public class MapClientData
{
    public Dictionary<string, int> atkInfos = new Dictionary<string, int>();
}
