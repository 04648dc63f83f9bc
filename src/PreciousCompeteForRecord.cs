/*
 * Receives fight logs, caches those not flagged is_occupied_late, and sorts the given list newest
 * first by time_op.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PreciousCompeteForRecord : MonoBehaviour
{
    public GameObject Label;

    public UIGrid Grid;

    public void Show(List<FightLogs> fightlogs)
    {
        CacheData cache = AppRoot.GetInstance<CacheData>();

        if (fightlogs != null)
        {
            foreach (var fights in fightlogs)
            {
                // Only logs without is_occupied_late are cached, but Init still sorts all of them.
                if (!fights.is_occupied_late)
                {
                    cache.Fightlogs.Add(fights);
                }
            }
            Init(fightlogs);
        }

    }

    public void Init(List<FightLogs> fightlogs)
    {
        // Sorts the caller's list in place, largest time_op first.
        fightlogs.Sort(new Comparison<FightLogs>((x, y) =>
        {
            return x.time_op > y.time_op ? -1 : (x.time_op < y.time_op ? 1 : 0);
        }));

        Debug.Log(fightlogs.Count);
    }
}
