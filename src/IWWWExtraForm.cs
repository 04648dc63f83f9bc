using System.Collections.Generic;

/// <summary>
/// A request form that makes its own WWW.
/// </summary>
public interface IWWWExtraForm
{
    string Host { get; }
    string Args { get; }
    bool Slice { get; set; }
    Dictionary<string, object> ArgList { get; }
    UnityEngine.WWW Require();
}
