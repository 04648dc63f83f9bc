/*
 * Stat buff or debuff. Calculation turns the config's Coefficient into per-stat amounts, and
 * AttachBuff adds them to the node's live stats and registers the buff. DettchBuff subtracts the
 * same amounts and destroys the component. After attaching, BuffSecurity records the change in the
 * battle's security data: server-side totals for left HeroType 0 units and per-side combat
 * statistics.
 */
using UnityEngine;
using ProtoBuf;
using System.Collections.Generic;
/// <summary>
/// 属性Buff,如增减攻守血
/// </summary>
public class BuffAttribute : BuffStatus
{
    /// <summary>
    /// Amounts stay 0 for stats the config does not flag, so attaching and detaching leave those
    /// stats unchanged.
    /// </summary>
    public float addAtk;
    public float addDef;
    public float addHp;
    public float addHit;
    public float addCrit;
    public float addDge;
    public float addMoveSpeed;
    public float addAtkSpeed;
    public float addEngry;

    public override void Calculation()
    {
        // Percentage mode scales the unit's base stat: AtkMax 200 with Coefficient 15 gives addAtk
        // 30. Flat mode uses Coefficient as it is.
        if (bci.Percentage)
        {
            if (bci.ApdAtk)
            {
                addAtk = ((int)BNode.OriData.AtkMax * Coefficient * 0.01f);
            }
            if (bci.ApdDef)
            {
                addDef = ((int)BNode.OriData.Def  * Coefficient * 0.01f);
            }
            if (bci.ApdHp)
            {
                addHp = ((int)BNode.OriData.HP * Coefficient * 0.01f);
            }
            if (bci.ApdHit)
            {
                addHit = ((float)BNode.OriData.Hit * Coefficient * 0.01f);
            }
            if (bci.ApdCrit)
            {
                addCrit = ((float)BNode.OriData.Crt * Coefficient * 0.01f);
            }
            if (bci.ApdDge)
            {
                addDge = ((float)BNode.OriData.Dge * Coefficient * 0.01f);
            }
            if (bci.ApdMoveSpeed)
            {
                addMoveSpeed = ((float)BNode.OriData.MoveSpeed * Coefficient * 0.01f);
            }
            // AddEnergy picks the energy base: 1 is SecondAngry, 2 is AttAngry and 3 is DefAngry.
            if (bci.AddEnergy == 1)
            {
                addEngry = ((float)BNode.OriData.SecondAngry * Coefficient * 0.01f);
            }
            else if (bci.AddEnergy == 2)
            {
                addEngry = ((float)BNode.OriData.AttAngry * Coefficient * 0.01f);
            }
            else if (bci.AddEnergy == 3)
            {
                addEngry = ((float)BNode.OriData.DefAngry * Coefficient * 0.01f);
            }
        }
        else
        {
            if (bci.ApdAtk)
            {
                addAtk = Coefficient;
            }
            if (bci.ApdDef)
            {
                addDef = Coefficient;
            }
            if (bci.ApdHp)
            {
                addHp = Coefficient;
            }
            if (bci.ApdHit)
            {
                addHit = Coefficient;
            }
            if (bci.ApdCrit)
            {
                addCrit = Coefficient;
            }
            if (bci.ApdDge)
            {
                addDge = Coefficient;
            }
            if (bci.ApdMoveSpeed)
            {
                addMoveSpeed = Coefficient;
            }
            // In flat mode any positive AddEnergy value takes Coefficient.
            if(bci.AddEnergy>0)
            {
                addEngry = Coefficient;
            }
        }
    }

    public override void AttachBuff()
    {
        Calculation();
        // Fractions are dropped here. DettchBuff casts the same fields, so removal subtracts
        // exactly what was added as long as Calculation is not rerun in between.
        BNode.AtkMax+= (int)addAtk;
        BNode.Def += (int)addDef;
        BNode.Hp += (int)addHp;
        // HP raises both current and max HP, then clamps current HP to the new max.
        BNode.HpMax += (int)addHp;
        if (BNode.Hp > BNode.HpMax)
        {
            BNode.Hp = BNode.HpMax;
        }
        BNode.Hit += (int)addHit;
        BNode.Crt += (int)addCrit;
        BNode.Dge += (int)addDge;
        BNode.MoveSpeed += (int)addMoveSpeed;
        // Live energy changes by the raw Coefficient rather than addEngry, and type 3 changes no
        // live value.
        if (bci.AddEnergy == 1)
        {
            BNode.sencodAngry += Coefficient;
        }
        else if(bci.AddEnergy == 2)
        {
            BNode.attAngry += Coefficient;
        }
        else if (bci.AddEnergy == 3)
        {

        }
        BNode.AddBuff(bci.CoverID, this);

        BuffSecurity();
    }

    public override void DettchBuff()
    {
        base.DettchBuff();
        BNode.AtkMax -= (int)addAtk;
        BNode.Def -= (int)addDef;
        BNode.HpMax -= (int)addHp;
        BNode.Hp -= (int)addHp;
        BNode.Hit -= (int)addHit;
        BNode.Crt -= (int)addCrit;
        BNode.Dge -= (int)addDge;
        BNode.MoveSpeed -= (int)addMoveSpeed;
        if (bci.AddEnergy == 1)
        {
            BNode.sencodAngry -= Coefficient;
        }
        else if (bci.AddEnergy == 2)
        {
            BNode.attAngry -= Coefficient;
        }
        else if (bci.AddEnergy == 3)
        {

        }
        BNode.RemoveBuffData(this);
        Destroy(this);
    }
    private void BuffSecurity()
    {
        CombatData CombatData = null;
        Dictionary<string, CombatData> dicCombatData;
        // Left and right units keep separate combat-statistics dictionaries.
        if (BNode.IsLeft)
        {
            dicCombatData = BNode.GameSecurity.LeftCombatDatas;
        }
        else
        {
            dicCombatData = BNode.GameSecurity.RightCombatDatas;
        }

        string key = BNode.OriData.HeroID.ToString();
        if (BNode.IsEmploy)
        {
            key += "_em";
        }

        // Units with HeroType 0 or below are looked up by the HeroID key, with "_em" added for
        // employed units; other units are looked up by CfgID.
        if (BNode.OriData.HeroType <= 0)
        {
            if (dicCombatData.ContainsKey(key))
                CombatData = dicCombatData[key];
            if (BNode.OriData.HeroType == 0)
            {
                if (BNode.IsLeft)
                {
                    // Only left-side HeroType 0 units get a server record, and a new record also
                    // stores MaxHp as a string. The key matches the one the other buff classes
                    // use, so their totals add into one record per unit.
                    if (BNode.OriData.HeroType == 0 && !BNode.GameSecurity.ServerData.dic.ContainsKey(key))
                    {
                        AttackServerSecurity2 cd = new AttackServerSecurity2();
                        BNode.GameSecurity.ServerData.dic.Add(key, cd);
                        cd.BuffAddHp += (int)addHp;
                        cd.BuffAddAgi += (int)addDge;
                        cd.BuffAddAtk += (int)addAtk;
                        cd.BuffAddCti += (int)addCrit;
                        cd.BuffAddDef += (int)addDef;

                        cd.Hp = BNode.OriData.MaxHp.ToString();
                    }
                    else
                    {
                        AttackServerSecurity2 cd = BNode.GameSecurity.ServerData.dic[key];
                        cd.BuffAddHp += (int)addHp;
                        cd.BuffAddAgi += (int)addDge;
                        cd.BuffAddAtk += (int)addAtk;
                        cd.BuffAddCti += (int)addCrit;
                        cd.BuffAddDef += (int)addDef;
                    }
                }
            }
        }
        else
        {
            if (dicCombatData.ContainsKey(BNode.OriData.CfgID))
                CombatData = dicCombatData[BNode.OriData.CfgID];
        }

        // No statistics are written when the unit has no CombatData entry.
        if (CombatData != null)
        {
            //增加攻击
            if (addAtk > 0)
            {
                // A positive amount overwrites the last stored value, counts one more application
                // and stores fCloseATime truncated as the duration.
                CombatData.BuffData.AddAttack = (int)addAtk;
                CombatData.BuffData.AddAttackCount2 += 1;
                CombatData.BuffData.AddAttackTime = (int)fCloseATime;
            }
            //增加防御
            if (addDef > 0)
            {
                CombatData.BuffData.AddDefense = (int)addDef;
                CombatData.BuffData.AddDefenseCount1 += 1;
                CombatData.BuffData.AddDefenseTime = (int)fCloseATime;
            }
            //增加暴击
            if (addCrit > 0)
            {
                CombatData.BuffData.AddCritMax = (int)addCrit;
                CombatData.BuffData.AddCritMin = (int)addCrit;
                CombatData.BuffData.AddCritCount2 += 1;
                CombatData.BuffData.AddCritTime = (int)fCloseATime;
            }

            if (addEngry > 0)
            {
                CombatData.BuffData.AddEnergyMax = (int)addEngry;
                CombatData.BuffData.AddEnergyCount1 += 1;
                CombatData.BuffData.AddCritTime = (int)fCloseATime;
                // Tracks the range of energy gains. Starting from zero, a first gain of 20 sets
                // both max and min to 20; a later gain of 10 leaves max at 20 and lowers min to
                // 10.
                if (CombatData.EnergyAddMax1 < addEngry)
                {
                    CombatData.EnergyAddMax1 = (int)addEngry;
                    if (CombatData.EnergyAddMin1 == 0)
                    {
                        CombatData.EnergyAddMin1 = CombatData.EnergyAddMax1;
                    }
                }
                if (CombatData.EnergyAddMin1 > addEngry)
                    CombatData.EnergyAddMin1 = (int)addEngry;
                CombatData.EnergyAddTimeCount1 += 1;
                CombatData.EnergyAddTotal1 += (int)addEngry;
            }
            else
            {
                // This branch also runs when addEngry is 0, so a buff without energy adds a cost
                // entry of 0 and still increments EnergyCountTotal2. Negative amounts are stored
                // as their absolute value.
                int num = Mathf.Abs((int)addEngry);
                if (CombatData.EnergyCostMax2 < num)
                {
                    CombatData.EnergyCostMax2 = num;
                    if (CombatData.EnergyCostMin2 == 0)
                    {
                        CombatData.EnergyCostMin2 = CombatData.EnergyCostMax2;
                    }
                }
                if (CombatData.EnergyCostMin2 > num)
                    CombatData.EnergyCostMin2 = num;
                CombatData.EnergyCostTotal2 += num;
                CombatData.EnergyCountTotal2 += 1;
                CombatData.EnergyCostTotal += num;
            }

            //减少攻击
            if (addAtk < 0)
            {
                // Negative attack amounts go into the debuff statistics, with the duration added
                // to the running time total.
                CombatData.DebuffData.ReduceAttackMax = (int)addAtk;
                CombatData.DebuffData.ReduceAttackMin = (int)addAtk;
                CombatData.DebuffData.ReduceAttackCount1 += 1;
                CombatData.DebuffData.ReduceAttackMax = (int)fCloseATime;
                CombatData.DebuffData.ReduceAttackTimeTotal+= (int)fCloseATime;
            }
            //减少防御
            if (addDef < 0)
            { 
                CombatData.DebuffData.ReduceDefenseMax = (int)addDef;
                CombatData.DebuffData.ReduceDefenseMin = (int)addDef;
                CombatData.DebuffData.ReduceDefenseCount1 += 1;
                CombatData.DebuffData.ReduceDefenseTimeMax = (int)fCloseATime;
                CombatData.DebuffData.ReduceDefenseTimeMin = (int)fCloseATime;
                CombatData.DebuffData.ReduceDefenseTimeTotal += (int)fCloseATime;
            }
        }
    }
  }
