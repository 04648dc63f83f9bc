/*
 * Runs the legion battle sign-up panel. Show picks one of three layouts from whether the legion
 * has applied and whether sign-up is open, and it starts a one-second countdown coroutine.
 * ChangeTime counts down the shared m_lasttime field and hides the sign-up widgets when it reaches
 * zero. LasrStarFightTime counts down its own copy of CacheData.LastCd and then switches the panel
 * to its finished message. OnSignUpClick sends the apply request, and ApplyLb swaps the button for
 * the signed-up marker and clears the legion war red point.
 */
using UnityEngine;
using System.Collections;
using GameData;

/// <summary>
/// 军团报名界面
/// </summary>
public class LegionSignUp : PopUIPanel
{
	public GameObject SignUp;
	public UILabel LastTime;
	public UILabel Frist;
	public UILabel Last;
	public GameObject NoDeclarationOfWar;//未开战时间label
	public GameObject HaveSigned;//已报名时间label
	public UILabel Tip;                        //战斗时倒计时下方时间
	public GameObject Sandglass;
	
	void Start()
	{
	}
	
	NetworkManager m_net;
	public NetworkManager Network
	{
		get
		{
			return this.m_net ?? (this.m_net = AppRoot.GetInstance<NetworkManager>());
		}
	}
	
	/// <summary>
	/// 显示界面
	/// </summary>
	/// 
	/// <param name='isApply'>
	/// 是否报名
	/// </param>
	/// <param name='lastTime'>
	/// 距离开战时间
	/// </param>
	
	public void Show(bool isApply, bool label, int lastTime)
	{
		CacheData cacheData = AppRoot.GetInstance<CacheData> ();
		//没有报名也不是报名时间
		if (!isApply && !label) {
			// Fixed Japanese text is set directly here, not through a localization key.
			Frist.text = "軍団の勢力を上げるため、直ちに軍団戦に参加せよ！";
			NoDeclarationOfWar.SetActive (true);
			SignUp.SetActive (false);
			m_lasttime = lastTime;
			StartCoroutine (ChangeTime ());
		} else if (!isApply && label != false) {
			Frist.text = "軍団の勢力を上げるため、直ちに軍団戦に参加せよ！";
			SignUp.SetActive (true);
			m_lasttime = lastTime;
			StartCoroutine (ChangeTime ());
		} else {
			Frist.text = "本軍団はすでに軍団戦にエントリーしました！";
			Last.text = string.Empty;
			// Once the legion has applied, the label flag is not checked; a positive cached LastCd
			// is used as the countdown source in place of lastTime.
			if (isApply && cacheData.LastCd > 0) {
				StartCoroutine (LasrStarFightTime (cacheData.LastCd));
				Tip.text = string.Empty + LocalizationManager.Instance.GATData.Get ("LegionSignUp.cs_14");
				SignUp.SetActive (false);
				HaveSigned.SetActive (true);
				NoDeclarationOfWar.SetActive (false);
			} else {
				m_lasttime = lastTime;
				StartCoroutine (ChangeTime ());
				SignUp.SetActive (false);
				HaveSigned.SetActive (true);
				NoDeclarationOfWar.SetActive (false);
			}
		}
	}

	#region 报名军团战倒计时
	public IEnumerator LasrStarFightTime(int atime)
	{
		// Example: atime 3 shows 3, 2 and 1 seconds, one per second, then falls through to the
		// finished state.
		while (atime > 0)
		{
			string time = MathHelp.SecondsToString(atime);
			LastTime.text = time;
			yield return new WaitForSeconds(1);
			atime--;
			NoDeclarationOfWar.SetActive(false);
		}
		// The loop only exits with atime at zero or below, so this block always runs; it hides the
		// timer, moves Tip to a fixed spot and builds its text from three keys plus "!".
		if (atime <= 0) {
			Sandglass.SetActive (false);
			LastTime.gameObject.SetActive(false);
			Tip.transform.transform.localPosition = new Vector3(-239.6423f, -67, -5);
			Tip.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionSignUp.cs_15") + string.Empty + LocalizationManager.Instance.GATData.Get("LegionSignUp.cs_7") + LocalizationManager.Instance.GATData.Get("LegionSignUp.cs_16") + "!";
			SignUp.SetActive(false);
		}
	}
	#endregion
	
	
	#region 倒计时
	/// <summary>
	/// Seconds left on the countdown; Show sets it just before starting ChangeTime.
	/// </summary>
	int m_lasttime;
	int m_fightTime;
	private IEnumerator ChangeTime()
	{
		while (m_lasttime > 0)
		{
			string time = MathHelp.SecondsToString(m_lasttime);
			LastTime.text = time;
			yield return new WaitForSeconds(1);
			m_lasttime--;
		}
		// Reached when the count hits zero, or at once with no tick when it started at zero or
		// below.
		if (m_lasttime <= 0)
		{
			NoDeclarationOfWar.SetActive(false);
			SignUp.SetActive(false);
		}
	}
	#endregion
	
	#region 报名按钮
	public void OnSignUpClick()
	{
		StartCoroutine(Network.ApplyLB(ApplyLb));
	}
	#endregion
	
	#region 报名回调
	public void ApplyLb(GameResponseBase legionInterFace)
	{
		GameUIManager uiManager = AppRoot.GetInstance<GameUIManager>();
		SignUp.SetActive (false);
		HaveSigned.SetActive (true);
		RedPointManager _RedPointManager =AppRoot.GetInstance<RedPointManager>();
		// Clears the legion war reminder once the ApplyLB callback runs.
		_RedPointManager.LegionWarRedPoint = false;
		uiManager.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("LegionSignUp.cs_17") + string.Empty, new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
	}
	#endregion
	
	#region 退出界面
	public void OnClose()
	{
		// In town the main UI is brought back before the base panel close runs.
		if (GameManager.InTown) {
			this.ShowMainUI ();
		}
		
		
		base.OnClose();
	}
	#endregion
	
}
