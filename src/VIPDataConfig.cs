/*
 * Parses one VIP row of 32 columns into counts, bonuses and flags, and keeps five reward columns
 * as comma-separated strings. The realRes property later splits those five strings in parallel,
 * pairing entries at the same position into one VipRes2 each.
 */
using System;
using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;
using UnityEngine;

[CfgType(EmCfgType.VipData)]
public class VipDataConfig : ConfigData<VipDataConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.VipData)]
public class VipDataConfigItem : ConfigItem
{
    public int CumulativePay;
    public int PeckLv;
    public int PeckDayId;
	public int AddEnergy;
	public int BuyEnergyCount;
	public int FriendCount;
	public int PvpPlunderCount;
	public int SaodangCount;
	public int HeroSlCount;

	public string VipDes;
	public string ResType;
	public string ResId;
	public string ResCount;
	public string ResImg;
	public string ResFrame;

	public int Per_addGold;
	public int Per_addWine;
	public int Per_addExp;
	public int Per_addPvpRes;
	public int Per_addPvpZg;
	public int Pvp_cdDown;
	public int Task_oneClickCount;
	public int Smelt_oneClick;
	public int TenSaodang_oneClick;
	public int Pvp_oneClick;
	public int Chatui;
	public int OpenLaba;
	public int YuanfenCount;
	public int Jingxinjieyuan;
    public bool YuanBaoQiYu;
    public int OpenExchangeShop;
	/// <summary>
	/// Every numeric column goes through Convert.ToInt32, so an empty cell throws FormatException;
	/// the reward strings in columns 10 to 15 are copied unparsed.
	/// </summary>
	public override void Init(string[] contents)
    {
        ID = contents[0];
        CumulativePay = Convert.ToInt32(contents[1]);
        PeckLv = Convert.ToInt32(contents[2]);
        PeckDayId = Convert.ToInt32(contents[3]);
		AddEnergy = Convert.ToInt32 (contents[4]);
		BuyEnergyCount = Convert.ToInt32 (contents[5]);
		FriendCount = Convert.ToInt32 (contents[6]);
		PvpPlunderCount = Convert.ToInt32 (contents[7]);
		SaodangCount = Convert.ToInt32 (contents[8]);
		HeroSlCount = Convert.ToInt32(contents[9]);

		VipDes = contents[10];
		ResType = contents[11];
		ResId = contents[12];
		ResCount = contents[13];
		ResImg = contents[14];
		ResFrame = contents[15];


		Per_addGold = Convert.ToInt32 (contents[16]);
		Per_addWine = Convert.ToInt32 (contents[17]);
		Per_addExp = Convert.ToInt32 (contents[18]);
		Per_addPvpRes = Convert.ToInt32 (contents[19]);
		Per_addPvpZg = Convert.ToInt32 (contents[20]);
		Pvp_cdDown = Convert.ToInt32 (contents[21]);
		Task_oneClickCount = Convert.ToInt32 (contents[22]);
		Smelt_oneClick = Convert.ToInt32 (contents[23]);
		TenSaodang_oneClick = Convert.ToInt32 (contents[24]);
		Pvp_oneClick = Convert.ToInt32 (contents[25]);
		Chatui = Convert.ToInt32 (contents[26]);
		OpenLaba = Convert.ToInt32 (contents[27]);
		YuanfenCount = Convert.ToInt32 (contents[28]);
		Jingxinjieyuan = Convert.ToInt32 (contents[29]);
        // Any positive value turns the flag on, so 1 and 5 both give true while 0 or a negative
        // number gives false.
        YuanBaoQiYu = (Convert.ToInt32(contents[30]) > 0);
        OpenExchangeShop =Convert.ToInt32 (contents[31]);

    }
	/// <summary>
	/// Holds one reward entry as raw strings; nothing here parses or validates them.
	/// </summary>
	[Serializable]
	public class VipRes2
	{
		public string type {
			get;
			set;
		}

		public string id {
			get;
			set;
		}

		public string count {
			get;
			set;
		}

		public string img {
			get;
			set;
		}

		public string frame {
			get;
			set;
		}
	}

	/// <summary>
	/// Rebuilt on every read, and null rather than empty when ResType is empty or null. The entry
	/// count follows ResType alone: with ResType "1,2", ResId "101,102" and ResCount "5,10" (plus
	/// matching image and frame lists) it yields two entries, (1,101,5) and (2,102,10). Any other
	/// column with fewer entries throws IndexOutOfRangeException, extra entries are ignored, and
	/// entries are not trimmed, so "1, 2" yields " 2".
	/// </summary>
	public List<VipRes2> realRes {

		get {
			 
			List<VipRes2> list = new List<VipRes2> ();
			if (!System.String.IsNullOrEmpty (ResType)) {

				var typeArr = ResType.Split (new char[]{ ',' });
				var typeidArr = ResId.Split (new char[]{ ',' });
				var typeCountArr = ResCount.Split (new char[]{ ',' });
				var typeImgArr = ResImg.Split (new char[]{ ',' });
				var typeFrameArr = ResFrame.Split (new char[]{ ',' });

				var lenArr = typeArr.Length;

				for (int i = 0; i < lenArr; i++) {
					VipRes2 vipres = new VipRes2 ();
					vipres.type = typeArr [i];
					vipres.id = typeidArr [i];
					vipres.count = typeCountArr [i];
					vipres.img = typeImgArr [i];
					vipres.frame = typeFrameArr [i];
					list.Add (vipres);
				}
				return list;
			} else {
				return null;
			}
		}

}
}
