/*
 * Runs a gift-code entry screen. OnClick29 checks the typed code's length and starts CdkFun, which
 * reads the server API address from cached login data and sends the code through NetworkManager.
 * OnGetCdkeyRes then floats a success or failure word and briefly shows an effect. m_OnClick
 * throttles presses: each press clears it and cdkinvoke restores it two seconds later.
 * m_cdkqingqiu stops a second request while one is still pending.
 */
using UnityEngine;
using System.Collections;
using LinKingLib;
using SerData;
using LitJson;
//CDK兑换界面
public class CdkExchangePanel : SUIMaskPanel
{
    /// <summary>
    /// Static, so the last API address read by CdkFun is shared by every instance of this panel.
    /// </summary>
    public static string Wwwcdk;


    NetworkManager m_net;
    public UILabel Cdklb;
    public UILabel CdklbDes;
    /// <summary>
    /// Click gate for the exchange button; while it is false, OnClick29 and OnClickGet ignore
    /// presses.
    /// </summary>
    bool m_OnClick = true;
    GameUIManager m_showred;
    public GameObject taskCompleteEff;

    internal override void Awake()
    {
        m_net = AppRoot.GetInstance<NetworkManager>();
        m_showred = AppRoot.GetInstance<GameUIManager>();
        base.Awake();
    }

    public void OnClick29()
    {
        if (m_OnClick)
        {
            // Only codes of exactly six characters reach the server. For example, "ABC12" shows
            // the failure word without sending a request.
            if (Cdklb.text.Length != 6)
            {
                CdkShowWord("CdkFail", Color.red);//不合法 
            }
            else
            {
                m_backcdklb = Cdklb.text;
                // StartCoroutine runs CdkFun synchronously up to its first yield, so CdkFun reads
                // Cdklb.text before the label is cleared below.
                StartCoroutine(CdkFun());
            }
            m_OnClick = false;
            // cdkinvoke flips the flag rather than setting it, so it relies on exactly one pending
            // Invoke per accepted press. The two seconds are the wait before the next press
            // counts.
            Invoke("cdkinvoke", 2f);
            Cdklb.text = string.Empty;
        }

    }

    public void OnClickGet()
    {
        //领取奖励
        if (m_OnClick) {
            // The praise request is sent only when the cached login info and its server id exist.
            // Pressing this button does not touch m_OnClick.
            if ( CacheData.Tencent_Logininfo != null && CacheData.Tencent_Logininfo.ServerID != null)
            {
                    PlusinUnitySend sent = AppRoot.GetInstance<PlusinUnitySend>();
                    sent.GatPraise(CacheData.Tencent_Logininfo.ServerID, PlayerData.RoleData.r_name);
            }
        }

    }

    public void cdkinvoke()
    {
        m_OnClick = !m_OnClick;
    }

    public void taskinvoke()
    {
        taskCompleteEff.SetActive(false);
    }

    bool m_cdkqingqiu;

    string m_backcdklb;
    public IEnumerator CdkFun()
    {
      	
		if(CacheData.Tencent_Logininfo == null) {
			Debug.Log("Tencent_Logininfo:"+LocalizationManager.Instance.GATData.Get("CdkExchangePanel.cs_0")+"");
		}
		if(CacheData.M_GatLoginInfo == null) {
			Debug.Log("M_GatLoginInfo:"+LocalizationManager.Instance.GATData.Get("CdkExchangePanel.cs_1")+"");
		}
		
		// A request needs both cached login records and a server entry. If any of them is missing,
		// the coroutine only logs and ends, with no word shown on screen.
		if (CacheData.Tencent_Logininfo != null && CacheData.Tencent_Logininfo.Server != null && CacheData.M_GatLoginInfo != null)
		{
		   	Wwwcdk = CacheData.Tencent_Logininfo.Server.api;
		}
		else
		{
			Debug.Log("CdkFun:"+LocalizationManager.Instance.GATData.Get("CdkExchangePanel.cs_2")+"");
			yield break;
		}
		
		m_backcdklb = Cdklb.text;

		// Set for the life of the GetCdkey coroutine, so a second call made before the reply
		// returns at once.
		if (m_cdkqingqiu) yield break;//延迟加载防止重复加载
		m_cdkqingqiu = true;
		yield return StartCoroutine(m_net.GetCdkey(OnGetCdkeyRes, Wwwcdk, m_backcdklb));
		m_cdkqingqiu = false;
    }

    void OnGetCdkeyRes(CdkExchangeRes obj)
    {
        // A negative state means the code was rejected; zero or above counts as success. Words
        // appear only if the GameUIManager instance was found in Awake.
        if (obj.state < 0)
        {
            if(m_showred!=null){
            CdkShowWord("CdkFail",Color.red);//不合法
            }
        }
        else
        {

            if(m_showred!=null){
            CdkShowWord("CdkSuccess");//合法
            taskCompleteEff.SetActive(true);
            // taskinvoke hides the completion effect again after two seconds.
            Invoke("taskinvoke", 2f);
            }

        }


    }
    /// <summary>
    /// Both overloads float the localized word from the input label's position with the same
    /// offset. This one always uses green.
    /// </summary>
    public void CdkShowWord(string key)
    {
        m_showred.ShowWord(LocalizationManager.GetShowWord(key), Cdklb.transform.position, new Vector3(116f, 160f, -100f), Color.green);
    }
    public void CdkShowWord(string key, Color wordColor)
    {
        m_showred.ShowWord(LocalizationManager.GetShowWord(key), Cdklb.transform.position, new Vector3(116f, 160f, -100f), wordColor);
    }

    internal void Update()
	{
		// Finds the labels by child path, but only when both references are empty.
		if (Cdklb == null && CdklbDes == null) {
				Cdklb = gameObject.transform.Find ("inputexchange/lb_exchange").GetComponent<UILabel> ();
				CdklbDes = gameObject.transform.Find ("inputexchange/lb_exchangees").GetComponent<UILabel> ();
		}

		// The placeholder label shows only while the input text is empty.
		CdklbDes.enabled = string.IsNullOrEmpty(Cdklb.text);
    }
}
