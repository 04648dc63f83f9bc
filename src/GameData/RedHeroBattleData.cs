using System.Collections.Generic;
using SerData;

namespace GameData
{
    /// <summary>
    /// A hero's numbers as the server sends them (SerRedHeroData): level, exp, quality, stars,
    /// skill and weapon levels, the fighting stats and what the hero wears.
    /// </summary>
    public class RedHeroBattleData : HeroBattleData
    {
        public RedHeroBattleData(SerRedHeroData ser)
        {
            Uid = ser.uid;
            GeneralID = ser.general_id;
            HeroType = ser.type;
            Level = ser.level;
            Exp = ser.exp;
            State = ser.state;
            Quality = ser.quality;
            StarLevel = ser.star_level;
            BigSkillLvl = ser.big_skill_lvl;
            SmallSkillLvl = ser.small_skill_lvl;
            SmallSkillLv2 = ser.skill_lv3;
            SmallSkillLv3 = ser.god_skill4_level;
            SmallSkillLv4 = ser.god_skill5_level;
            WeaponLevel = ser.weapon_level;
            WeaponExp = ser.weapon_exp;
            Power = ser.fight_power;
            HpMax = ser.hp_max;
            Atk = ser.attack_max;
            Def = ser.defense;
            Hit = (float)ser.agile;
            Dge = (float)ser.dodge;
            Crit = (float)ser.crit;
            Warcraft = ser.warcraft;
            Equipments = ser.pos_weapon;
            GemEquipments = ser.gem_weapon;
            wing = ser.wing;
            God_general_id = ser.god_general_id;
        }

        public string Uid { get; set; }
        /// <summary>Kind of hero (the server's type).</summary>
        public int HeroType { get; set; }
        public int Exp { get; set; }

        /// <summary>1: shown, 2: hired out (joined another's army), 3: wing.</summary>
        public int State { get; set; }

        public int Quality { get; set; }

        /// <summary>Model grade of the hero: one below its quality (never below 0).</summary>
        public int Grade
        {
            get { return Quality > 0 ? Quality - 1 : 0; }
        }

        public int StarLevel { get; set; }
        public int BigSkillLvl { get; set; }
        public int SmallSkillLvl { get; set; }
        public int SmallSkillLv2 { get; set; }
        public int SmallSkillLv3 { get; set; }
        public int SmallSkillLv4 { get; set; }
        public int WeaponLevel { get; set; }
        public int WeaponExp { get; set; }
        public double Power { get; set; }
        public int HpMax { get; set; }
        public int Atk { get; set; }
        public int Def { get; set; }
        public float Hit { get; set; }
        public float Dge { get; set; }
        public float Crit { get; set; }

        /// <summary>Warcraft books worn: part -> the book's unique key.</summary>
        public Dictionary<string, string> Warcraft { get; set; }

        /// <summary>Equipment worn: part -> equipment config id.</summary>
        public Dictionary<int, int> Equipments { get; set; }

        /// <summary>Gems worn: position -> gem config id.</summary>
        public Dictionary<int, int> GemEquipments { get; set; }

        public int wing { get; set; }

        public int God_general_id { get; set; }

        public AttributeStruct Attributes
        {
            get
            {
                return new AttributeStruct
                {
                    HpMax = HpMax, Atk = Atk, Def = Def, Hit = Hit, Dge = Dge, Crit = Crit
                };
            }
        }
    }
}
