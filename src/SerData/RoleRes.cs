/*
 * Role response: role and hero data, wish-list and lottery state, sweep and sign-in values, VIP
 * values, bans and the heroes on the battle ship. ExtraMsg turns a positive deadline into a
 * localized countdown text.
 */
using System;
using System.Collections.Generic;

namespace SerData
{
	public class RoleRes : GameResponseBase
	{
		/// <summary>
		/// heart_info and lottery_info start non-null, so an object built by this constructor has
		/// them even if nothing fills them later.
		/// </summary>
		public RoleRes()
		{ 
			heart_info = new Dictionary<string, Dictionary<string, int>>();
			lottery_info=new LotterInfo();
		}

		public RoleData role { get; set; }

		public SerRedHeroData general { get; set; }

		//心愿单HEARTINFO
		public Dictionary<string, Dictionary<string, int>> heart_info { get; set; }

		public LotterInfo lottery_info { get; set; }

		public int sweep_count { get; set; }

		public string sessionToken { get; set; }

		public int isSign { get; set; }

		public int league_level { get; set; }
		//Vip等级
		public int vip_level { get; set; }
		//VIP当前经验
		public int vip_exp { get; set; }
		//VIP最大等级
		public int maxLevel { get; set; }

		/// <summary>
		/// A positive deadline gives the localized RoleRes.cs_0 text followed by
		/// MathHelp.SecondsToString of deadline minus MathHelp.ConvertDateTimeInt(DateTime.Now).
		/// For example, a deadline 1000 seconds ahead passes 1000. A past deadline still enters
		/// this branch, with a negative difference. A zero or negative deadline gives an empty
		/// string.
		/// </summary>
		public override string ExtraMsg
		{
			get

			{
		
				if (deadline>0)
				{
					//当前时间
					int currentTime = MathHelp.ConvertDateTimeInt(DateTime.Now);
					//计算时间差
					int deta = deadline - currentTime;
					return string.Empty+LocalizationManager.Instance.GATData.Get("RoleRes.cs_0")+string.Empty+
						MathHelp.SecondsToString(deta);
					
			}
				return string.Empty;
			}
		}

		public Dictionary<string, int> vip_monthCard { get; set; }

		public bool shoptag8red { get; set; }

		public int current_time { get; set; }

		public string oldDeviceTag;

		/// <summary>
		/// Compared on the same int time scale that MathHelp.ConvertDateTimeInt returns.
		/// </summary>
		public int deadline;

		public Dictionary<string, BanInfo> banInfo;

		//当前战船上的英雄
		public Dictionary<string,List<int>> battleHeros{ get; set;}

		public string uid;

		public string token { get; set; }

		public int clearCache;
	}
}
