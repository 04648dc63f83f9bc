using System.Collections.Generic;

namespace SerData
{
    /// <summary>
    /// Holds opponent data for a PvP fight. It implements IFormation so DataHelp.GetFormationData
    /// can decode targetFormation.
    /// </summary>
    [System.Serializable]
    public class PvPData : IFormation
    {
        public PvPData()
        {

        }

        /// <summary>
        /// Keys are building type numbers held as strings. GetBuildingInfo parses them with
        /// Convert.ToInt32 and pairs them with the level.
        /// </summary>
        public Dictionary<string, int> build_levels { get; set; }

        public string targetFormation { get; set; }

        /// <summary>
        /// 上阵武将 {pos:RedHeroBattleData} string-> number
        /// </summary>
        public Dictionary<string,SerRedHeroData> targetGenerals { get; set; }

        /// <summary>
        /// 上阵武将 {pos:BlackHeroBattleData} string-> number
        /// </summary>
        public Dictionary<string, SerBlackHeroData> targetBlackGenerals { get; set; }

        /// <summary>
        /// This is the text that GetFormationData passes to NetComponent.Decrypt. Null or empty
        /// means an empty formation.
        /// </summary>
        public string Formation { get { return targetFormation; } }

        /// <summary>
        /// 角色选择的战法
        /// {pos:warcraftId}
        /// </summary>
        public Dictionary<string,string> warcrafts { get; set;}

        /// <summary>
        /// 角色的宝石装备信息
        /// {pos:GemEquipmentInfoJsonString}
        /// </summary>
        public Dictionary<string,string> gem_weapon { get; set;}

        /// <summary>
        ///     {pos:{itemId:rank}}
        /// </summary>
        public Dictionary<string,YuanInfo> loves{ get; set;}
            

        public RoleSearchData role;
    }
	public class RoleSearchData : RoleBasicData
	{
	    /// <summary>
	    /// 粮草
	    /// </summary>
	    public int food;

	    /// <summary>
	    /// 绑定金币数
	    /// </summary>
	    public int gold;

	    public int winToken;

	}
}
