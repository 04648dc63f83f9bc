using System;

/// <summary>
/// The reward column of a TaskBasicData row.
/// </summary>
[Serializable]
public class ETaskRewardItem
{
}
