using System;
using System.Collections.Generic;

/// <summary>
/// One condition of a task. Exactly one of the two types is set (the other is None); Args hold its
/// numbers as text, e.g. a level, or a building id and a level (see TaskHelp).
/// </summary>
[Serializable]
public class TaskCondition
{
    public EmTaskContentConditionType ContentConditionType;
    public EmTaskReciveConditionType ReciveConditionType;
    public List<string> Args = new List<string>();
}
