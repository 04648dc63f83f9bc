/*
 * Fills the detail popup for one legion member's battle record from a server Infos object and the
 * cached member tables. Show copies the name, attack count and occupation points straight from
 * Infos, and takes the level from CacheData.MemberInfos when that table has an entry. It turns the
 * cached position into a title and turns ocu_index into a city name through localization keys.
 */
using UnityEngine;
using GameData;
using SerData;

/// <summary>
/// 军团街区战斗详细信息类
/// </summary>
public class LegipnFightingInformationContrl : PopUIPanel
{
	public UILabel Name;                                  //昵称
	public UILabel Post;                                  //职位
	public UILabel Lv;                                    //等级
	public UILabel AttackNum;                           //攻击次數
	public UILabel PointsOccupation;                      //占领积分
	public UILabel CityName;                              //城池名称
	
	/// <summary>
	/// Position number of the member last shown, read from CacheData.Members; only Show uses it.
	/// </summary>
	private int _position = 0;
	
	/// <summary>
	/// 显示界面，参数分别为：成员ID  战斗信息
	/// </summary>
	public void Show(string uid, Infos infos)
	{
		CacheData cacheData = AppRoot.GetInstance<CacheData> ();
		
		Name.text = infos.name;
		// Post starts as the occupation points text and keeps it unless the position is 1, 8 or 9,
		// which replace it with a localized title.
		Post.text = infos.ocu_jf;
		// With no MemberInfos entry, the level label keeps whatever it showed before.
		if (cacheData.MemberInfos.ContainsKey (uid)) {
			Lv.text = cacheData.MemberInfos [uid].level.ToString ();
		}
		AttackNum.text = infos.atk_count;
		PointsOccupation.text = infos.ocu_jf;
		// This lookup has no ContainsKey check, so uid must be in Members or the indexer throws.
		_position = cacheData.Members [uid].position;
		if (_position == 1) {
			Post.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegipnFightingInformationContrl.cs_0") + string.Empty;
		} else if (_position == 8) {
			Post.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegipnFightingInformationContrl.cs_1") + string.Empty;
		} else if (_position == 9) {
			Post.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegipnFightingInformationContrl.cs_2") + string.Empty;
		} 
		
		// Index 1 to 9 maps to the keys cs_3 to cs_11, so index 1 reads
		// "LegipnFightingInformationContrl.cs_3"; other values leave CityName unchanged.
		switch (infos.ocu_index) {
		case 1:
			CityName.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegipnFightingInformationContrl.cs_3") + string.Empty;
			break;
		case 2:
			CityName.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegipnFightingInformationContrl.cs_4") + string.Empty;
			break;
		case 3:
			CityName.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegipnFightingInformationContrl.cs_5") + string.Empty;
			break;
		case 4:
			CityName.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegipnFightingInformationContrl.cs_6") + string.Empty;
			break;
		case 5:
			CityName.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegipnFightingInformationContrl.cs_7") + string.Empty;
			break;
		case 6:
			CityName.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegipnFightingInformationContrl.cs_8") + string.Empty;
			break;
		case 7:
			CityName.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegipnFightingInformationContrl.cs_9") + string.Empty;
			break;
		case 8:
			CityName.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegipnFightingInformationContrl.cs_10") + string.Empty;
			break;
		case 9:
			CityName.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegipnFightingInformationContrl.cs_11") + string.Empty;
			break;
		}
		
		
	}
}
