/*
 * Finds objects on the three-row battlefield by casting horizontal rays. GetHits casts one ray
 * along a single row at a fixed height. GetTargetsIn chooses which rows to cast along from a
 * row-span code and merges their hits. GetTargetsAround9 instead filters a given node list by
 * neighbouring rows and a short x distance.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AISearch
{
    /// <summary>
    /// 返回方向ｘ正负值内的物体
    /// </summary>
    /// <param name="row"></param>
    /// <param name="x"></param>
    /// <param name="orix"></param>
    /// <param name="dir">返回值的正负方向</param>
    /// <returns></returns>
    private static IEnumerable<RaycastHit> GetHits(int row, float x, float orix, float dir)
    {
        var hits = new List<RaycastHit>();

        // A non-positive reach or a row outside 0 to 2 yields no hits.
        if (x <= 0)
        {
            return hits;
        }

        if (row < 0 || row >= 3)
        {
            return hits;
        }
        
        var posz = BattleNode.GetRowPos(row);
        // The ray starts at orix at height 0.5 on the row's z position and runs along x, in the
        // sign of dir, for x units.
        var postion = new Vector3(orix, 0.5f, posz);

        var findhits = Physics.RaycastAll(postion, new Vector3(dir, 0f, 0f), x);
        if (findhits != null)
        {
            hits.AddRange(findhits);
        }

        return hits;
    }

    public static List<RaycastHit> GetTargetsIn(int areay, float arex, int row, float orix, float dir)
    {
        var ret = new List<RaycastHit>();
        // areay 3 covers all rows, 1 only the given row, and 2 the given row and its neighbours
        // (all three from the middle row); any other value returns nothing.
        if (areay == 3)
        {
            ret.AddRange(GetHits(0, arex, orix, dir));
            ret.AddRange(GetHits(1, arex, orix, dir));
            ret.AddRange(GetHits(2, arex, orix, dir));
        }
        else if (areay == 1)
        {
            ret.AddRange(GetHits(row, arex, orix, dir));
        }
        else if (areay == 2)
        {
            if (row == 0)
            {
                ret.AddRange((GetHits(0, arex, orix, dir)));
                ret.AddRange(GetHits(1, arex, orix, dir));
            }
            else if (row == 1)
            {
                ret.AddRange(GetHits(0, arex, orix, dir));
                ret.AddRange(GetHits(1, arex, orix, dir));
                ret.AddRange(GetHits(2, arex, orix, dir));
            }
            else
            {
                ret.AddRange(GetHits(1, arex, orix, dir));
                ret.AddRange(GetHits(2, arex, orix, dir));
            }
        }

        return ret;
    }

    public static List<BattleNode> GetTargetsAround9(int orirow, float orix, List<BattleNode> nodes)
    {
        var ret = new List<BattleNode>();
        foreach (var battleNode in nodes)
        {
            // Keeps nodes at most one row and 3 units of x away from the given point.
            if (Mathf.Abs(battleNode.Row - orirow) <= 1)
            {
                if (Mathf.Abs(battleNode.transform.position.x - orix) <= 3)
                {
                    ret.Add(battleNode);
                }
            }
        }
        return ret;
    }

}
