using System.Collections.Generic;
using LitJson;
using UnityEngine;
using JetBrains.Annotations;

namespace SerData
{
    /// <summary>
    /// item_id is a string here, while BagItemSata.item_id is an int; convert one when matching
    /// them.
    /// </summary>
    public class SerBagPropData
    {
        /// <summary>
        /// Defaults for fields a reply omits: b_index -1, which matches no list index, and
        /// item_count 1, not 0.
        /// </summary>
        public SerBagPropData() { b_index = -1; item_count = 1; }
        /// <summary>
        /// 道具位置
        /// </summary>
        public int b_index { get; set; }

        /// <summary>
        /// 道具id
        /// </summary>
        public string item_id { get; set; }

        /// <summary>
        /// 道具数量
        /// </summary>
        public int item_count { get; set; }
    }

    /// <summary>
    /// 武将数据
    /// </summary>
    public class SerBlackHeroData : ISerHeroData
    {
        public int count { get; set; }

        #region clone
        /// <summary>
        /// Copies all five properties one by one, so a new property must be added here or clones
        /// lose it. All of them are value types or immutable strings, so the clone shares nothing
        /// mutable.
        /// </summary>
        public SerBlackHeroData CloneBlackData()
        {
            var _clone = new SerBlackHeroData
            {
                uid = uid,
                general_id = general_id,
                type = type,
                count = count,
                level = level

            };
            return _clone;
        }
        #endregion

        /// <summary>
        /// 玩家武将uid
        /// </summary>
        public string uid { get; set; }

        /// <summary>
        /// 武将id
        /// </summary>
        public int general_id { get; set; }

        /// <summary>
        /// 武将类型
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// 武将等级
        /// </summary>
        public int level { get; set; }
    }

    /// <summary>
    /// 红色武将
    /// </summary>
    public class SerRedHeroData : ISerHeroData
    {
        /// <summary>
        /// 状态 1:查看 2:加入魔胜军 3:羽翼
        /// </summary>
        public int state = 0;
        /// <summary>
        /// 武将经验
        /// </summary>
        public int exp = 0;
        /// <summary>
        /// 品质
        /// </summary>
        public int quality = 0;
        /// <summary>
        /// 将星等级
        /// </summary>
        public int star_level = 0;
        /// <summary>
        /// 大招等级
        /// </summary>
        public int big_skill_lvl = 0;
        /// <summary>
        /// 小招等级
        /// </summary>
        public int small_skill_lvl = 0;
        /// <summary>
        /// 第3个技能等级
        /// </summary>
        public int skill_lv3 = 0;

        /// <summary>
        /// 第4个技能(优越)
        /// </summary>
        public int god_skill4_level = 0;

        /// <summary>
        /// 第5个技能(优越)
        /// </summary>
        public int god_skill5_level = 0;

        /// <summary>
        /// 武器等级
        /// </summary>
        public int weapon_level = 0;

        public int weapon_exp = 0;

        /// <summary>
        /// 战斗力，细化到后端的3位小数
        /// </summary>
        public double fight_power { get; set; }
        /// <summary>
        /// hp
        /// </summary>
        public int hp_max { get; set; }
        /// <summary>
        /// 攻击力
        /// </summary>
        public int attack_max { get; set; }
        /// <summary>
        /// 防御力
        /// </summary>
        public int defense { get; set; }
        /// <summary>
        /// 身法
        /// </summary>
        public double agile { get; set; }
        /// <summary>
        /// 闪避
        /// </summary>
        public double dodge { get; set; }

        /// <summary>
        /// 暴击
        /// </summary>
        public double crit { get; set; }

        /// <summary>
        /// 玩家武将uid
        /// </summary>
        public string uid { get; set; }

        /// <summary>
        /// 武将id
        /// </summary>
        public int general_id { get; set; }

        /// <summary>
        /// 武将类型
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// 武将等级
        /// </summary>
        public int level { get; set; }

        /// <summary>
        /// 兵书信息 部位对应兵书唯一标识
        /// </summary>
        [CanBeNull]
        public Dictionary<string, string> warcraft { get; set; }

        /// <summary>
        /// 神装器 武器id
        /// </summary>
        public Dictionary<int, int> pos_weapon { get; set; }

        /// <summary>
        /// 已经装备到武将身上的羽翼
        /// </summary>
        public int wing { get; set; }

        /// <summary>
        /// 宝石
        /// </summary>
        [CanBeNull]
        public Dictionary<int, int> gem_weapon { get; set; }

        /// <summary>
        /// 装备的神武
        /// </summary>
        public int god_general_id { get; set; }
    }
}
