/*
 * Places the traps of a PvE battle. CreatePvETraps looks up a trap-map config row by the battle's
 * ChildID and keeps it in TrapMapData, which the other methods read. CreateDataLst gathers up to
 * five trap IDs and five slot indices from that row. CreateTraps then loads one prefab per effect
 * ID into TrapDics and creates a trap at each listed slot, either drawn at random or paired in
 * order.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 战斗中陷阱的管理
/// </summary>
public class BattleTrap : MonoBehaviour
{
    //本地数据
    private TrapMapConfigItem TrapMapData;

    /// <summary>
    /// The grid has 21 fixed slots: seven x columns 3 units apart, each with z rows 0, -3.5 and -7.
    /// Slot index = column*3 + row, so index 4 is (-6.46, 0, -3.5).
    /// </summary>
    private readonly Vector3[] TrapPos = new[]
    {
        new Vector3(-9.46f, 0, 0), new Vector3(-9.46f, 0, -3.5f), new Vector3(-9.46f, 0, -7f), 
        new Vector3(-6.46f, 0, 0), new Vector3(-6.46f, 0, -3.5f), new Vector3(-6.46f, 0, -7f), 
        new Vector3(-3.46f, 0, 0), new Vector3(-3.46f, 0, -3.5f), new Vector3(-3.46f, 0, -7f),
        new Vector3(-0.46f, 0,0), new Vector3(-0.46f, 0, -3.5f), new Vector3(-0.46f, 0, -7f),
        new Vector3(2.54f, 0, 0), new Vector3(2.54f, 0, -3.5f), new Vector3(2.54f, 0, -7f), 
        new Vector3(5.54f, 0, 0), new Vector3(5.54f, 0, -3.5f), new Vector3(5.54f, 0, -7f),
        new Vector3(8.54f, 0, 0), new Vector3(8.54f, 0, -3.5f), new Vector3(8.54f, 0, -7f),
    };

    /// <summary>
    /// Prefab cache keyed by effect ID. It is never cleared, so a later CreatePvETraps call on the
    /// same component reuses the prefabs it already loaded.
    /// </summary>
    private Dictionary<string, GameObject> TrapDics = new Dictionary<string, GameObject>();

    private void CreateDataLst(List<int> trapidLst, List<int> posLst)
    {
        AddLst(trapidLst,TrapMapData.TrapID1);
        AddLst(trapidLst, TrapMapData.TrapID2);
        AddLst(trapidLst, TrapMapData.TrapID3);
        AddLst(trapidLst, TrapMapData.TrapID4);
        AddLst(trapidLst, TrapMapData.TrapID5);


        // When no trap IDs are set, posLst stays empty as well, and CreateTraps does nothing.
        if (trapidLst.Count == 0) return;

        AddLst(posLst, TrapMapData.Location1);
        AddLst(posLst, TrapMapData.Location2);
        AddLst(posLst, TrapMapData.Location3);
        AddLst(posLst, TrapMapData.Location4);
        AddLst(posLst, TrapMapData.Location5);
    }
    private void CreateTraps(List<int> trapidLst, List<int> posLst)
    {
        if (trapidLst.Count == 0||posLst.Count ==0) return;

        foreach (var data in trapidLst)
        {
            var item = ConfigManager.GetConfig<TrapConfigItem>(data);
            var skillConfig = ConfigManager.GetConfig<SkillListConfigItem>(item.EffID);
            if(null==skillConfig) continue;
            // Several trap IDs can share one effect, so each prefab is loaded only once.
            if(TrapDics.ContainsKey(item.EffID)) continue;
            var trapObj = Resources.Load("Trap/" + skillConfig.ResName) as GameObject;
            TrapDics.Add(item.EffID,trapObj);          
        }

        int posNum = 0;
        foreach (var data in posLst)
        {
            TrapConfigItem item;
            // In random mode each slot draws any listed ID, and repeats are allowed. In ordered
            // mode slot i takes the i-th ID, and the return below stops placing traps once the IDs
            // run out.
            if (TrapMapData.isRandom)
            {
                int randomVal = UnityEngine.Random.Range(0, trapidLst.Count);
                item = ConfigManager.GetConfig<TrapConfigItem>(trapidLst[randomVal]);
            }
            else
            {
                if (posNum >= trapidLst.Count) return;
                item = ConfigManager.GetConfig<TrapConfigItem>(trapidLst[posNum]);
            }
          
            var traps = GameObject.Instantiate(TrapDics[item.EffID]) as GameObject;
            // A slot value must lie between 0 and 20 to index TrapPos.
            traps.gameObject.transform.position = TrapPos[data];
            var collider = traps.GetComponent<TrapCollider>();
            // The trap's collider gets the config item that was picked for this slot.
            collider.Init(item);
            posNum++;
        }
    }

    public void CreatePvETraps(PVEBattleArg Arg)
    {
        if (Arg == null)
            return;

        LoadLevelData(Arg.ChildID);

        // A failed lookup leaves TrapMapData null, and then no traps are built.
        if (TrapMapData != null)
        {
            var trapLst = new List<int>();
            var pos = new List<int>();
            CreateDataLst(trapLst, pos);
            CreateTraps(trapLst, pos);
        }
            
    }

    private void AddLst(List<int> lst, int data)
    {
        // A value of -1 marks an unused config column.
        if(data == -1) return;
        lst.Add(data);
    }

    private void LoadLevelData(string ID)
    {
       TrapMapData = ConfigManager.GetConfig<TrapMapConfigItem>(ID);
    }

}
