using System.Collections.Generic;
using UnityEngine;

namespace LinKingLib.Log
{
    /// <summary>
    /// A task as its asset (Task/&lt;id&gt;) holds it: the conditions to take it and to finish it. The
    /// task's texts and reward are in TaskBasicData under the same ID; TaskState is set at run time.
    /// </summary>
    public class Task : ScriptableObject
    {
        public string ID;
        public List<TaskCondition> ReciveConditions = new List<TaskCondition>();
        public List<TaskCondition> CompleteConditions = new List<TaskCondition>();
        public EmTaskState TaskState;
    }
}
