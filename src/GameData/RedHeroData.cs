/*
 * Wraps the battle data of another player's hero and resolves its model config, display model
 * name, icon, sound and equipment in OnInitData. Sex is fixed at construction and defaults to 1.
 * It matters only for the player character, found by general ID 4999000, which takes its model
 * name and sound from PlayerData and may have its icon rewritten. Other heroes take name, sound
 * and icon from their model config.
 */
using JetBrains.Annotations;
using UnityEngine;
using System.Collections.Generic;
using Object = System.Object;

namespace GameData
{
	[System.Serializable]
	public class RedHeroData : HeroData<RedHeroBattleData>
	{
		private readonly int? m_sex;

		#region 属性字符串

		private ModelConfigItem m_cfg;
		private string m_mname;
        private string m_icon;

        #endregion

		public RedHeroData(RedHeroBattleData battleData, int? sex = null)
		{
			m_sex = sex;
			// A missing sex becomes 1, so m_sex is non-null once construction ends.
			if (null == m_sex)
			{
				m_sex = 1;
			}
			BattleData = battleData;
		}

		public int FightPower { get; private set; }

		public bool IsMan
		{
			get
			{
				if (IsPlayer)
				{
					return m_sex == 1;
				}
				return ModelData.IsMan;
			}
		}

        public bool IsPlayer
        {
            get {
                return BattleData.GeneralID == 4999000;
            }
        }

        public override string Icon 
        {
            get {
                return m_icon;
            }
        }

		public override bool IsHero
		{
			get { return true; }
		}

		/// <summary>
		/// 他(他人)的装备信息
		/// {ItemID}
		/// </summary>
		public Dictionary<int, EquipmentData> EquipmentDatas { get; private set; }

		/// <summary>
		/// 他的战法信息
		/// </summary>
		[CanBeNull] public Dictionary<string, WarcraftConfigItem> Warcraft { get; set;}

		[CanBeNull] public Dictionary<int, GemConfigItem> GemEquipments { get; set;}

		protected override void OnInitData(RedHeroBattleData battleData)
		{
			int modelID = BattleData.GeneralID;

			wing = battleData.wing;
            God_general_id = battleData.God_general_id;

			m_cfg = ConfigManager.GetConfig<ModelConfigItem>(modelID);
			// Without a model config the method returns early, leaving FightPower at 0 and the
			// name, icon, sound and EquipmentDatas unset.
			if (m_cfg == null) return;

			if (BattleData.GeneralID == 4999000)
			{
				//玩家名称
				if (m_sex != null)
				{
                  m_mname =  PlayerData.GetPlayerModel(m_sex.Value,BattleData.Grade);
				  m_icon=m_cfg.ID;
                  Sound = PlayerData.GetPlayerModel(m_sex.Value, 0);
                  if (m_sex.Value == 1)
                  {
                      // For sex 1, the icon ID keeps all but its last character, and that last
                      // character is replaced by "1".
                      m_icon = m_icon.Substring(0, m_icon.Length - 1) + "1";
                  }
				} else
				{
					throw new System.Exception("player hero no sex");
				}
			} 
			else
			{
				//卡牌名称
				m_mname = m_cfg.DefaultModel;
                Sound = m_cfg.DefaultModel;
                m_icon = m_cfg.ID;
			}
			FightPower = (int)BattleData.Power;

			EquipmentDatas = new Dictionary<int, EquipmentData>();
			if (null != battleData.Equipments)
			{
				foreach (var equipment in battleData.Equipments)
				{
					// Each entry maps a slot key to an item ID, and item IDs with no equipment
					// config are skipped.
					var itemID = equipment.Value;
					var cfg = ConfigManager.GetConfig<EquipmentConfigItem>(itemID);
					if (cfg == null)
						continue;
					var equipmentData = new EquipmentData(cfg);
					EquipmentDatas.Add(equipment.Key, equipmentData);
				}
			}
		}

		public override ModelConfigItem ModelData
		{
			get { return m_cfg; }
		}

		public override string ModelName
		{
			get { return m_mname; }
		}

        public string Sound { get; private set; }

        public int wing{ get; set;}
        public int God_general_id { get; set; }
    }
}
