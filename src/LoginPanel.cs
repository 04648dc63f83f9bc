/*
 * Runs the login screen. It shows the build version, then acts as a listener of the game updater
 * while versions and resources are checked. After that it fetches a notice and the server list,
 * picks a default server and lets the player sign in and enter the game. Control runs through
 * StartLogin, the updater callbacks, GameUpdateEnd, WaitInit, NoticeCheck, InitPanel,
 * ConfirmServer and GetServersInfo in that order. Sign-in through the account form (Denglu,
 * WaitLogin, OnSignInReply) or through the platform plug-in (OnGuestLogin, OnGatLogin) also ends
 * in ConfirmServer. The ServerRes kept in m_infos is shared by the picker, the page tiles and the
 * selection methods, and Logininfo gathers the account, token and server that DoEnterGame passes
 * to GameManager.DoLogin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;
using LinKingLib.Common;

public class LoginPanel : MonoBehaviour, IGameUpdater
{
    /// <summary>
    /// Start sets this to 1 before any check runs, so every VersionCheck made after Start passes 1
    /// whatever the inspector holds.
    /// </summary>
    public int mPlatId = 2;
    /// <summary>
    /// Seconds. WaitLogin gives up on the sign-in request after this much real time, and this is
    /// also the first argument of every WWWExtra built here.
    /// </summary>
    private const int Timeout = 30;

    public UILabel LabelName;
    public UILabel LabelNameDes;
    public UILabel LabelPsw;
    public UILabel LabelPswDes;

    public GameObject InputGo;

    public GameObject ServerGo;
    public GameObject ServerListGo;
    public UILabel LabelServer;
    public UILabel LabelID;
    public UISprite SpState; // 状态

    public GameObject BtnQQ;
    public GameObject BtnWX;
    public GameObject BtnVisit;
    public GameObject BtnInput;

    /// <summary>
    /// Holds the account, token and chosen server. It is stored on CacheData and handed to
    /// GameManager.DoLogin when the player enters.
    /// </summary>
    public LoginInfo Logininfo = new LoginInfo();

    public GameObject ServerControlPrefab;
    public UIGrid Grid;
    public GameObject BigAreaControlPrefab;
    public UIGrid Grid2;

    public LocalizationConfig Config;

    public ServerControl Recent;

    /// <summary>
    /// Page tiles of the server list, keyed 10000 for the recent-servers tile and 1 to n for pages
    /// of twenty. A non-empty dictionary means the tiles already exist, and OnServerClick then
    /// skips rebuilding them.
    /// </summary>
    private Dictionary<int, GameObject> m_dic = new Dictionary<int, GameObject>();

    public UILabel LbInfo;
    public UILabel LbVersion;

    //加载读条
    public GameObject LoadingGO;
    public UITexture TxProcess;
    public UILabel LbProcess;
    public UILabel LbLoadingMsg;

    public GameUpdater mUpdater;

    private List<ResUpdateInfo> m_updateres;
    private int m_curResIndex;
    private bool m_childloading;

    #region approve function
    /// <summary>
    /// Clears the global logging-in flag and initialises the plug-in bridge that guest login
    /// subscribes to later, so it must run before OnGuestLogin.
    /// </summary>
    void Awake()
    {
        GameManager.Logining = false;
        m_plusin = AppRoot.GetInstance<PlusinUnitySend>();
        m_plusin.Init();

        //程序版本显示
        GameManager mGameMgr = AppRoot.GetInstance<GameManager>();
        if (LbVersion != null)
        {
            string vers = mGameMgr.DevelopVersion;
            NetworkManager mNetworkMgr = AppRoot.GetInstance<NetworkManager>();
            if (mNetworkMgr.NetType == NetworkManager.EmNetType.Release)
            {
                string[] strs = vers.Split('.');
                if (strs.Length >= 3)
                {
                    LbVersion.text = string.Format("Ver:{0}.{1}.{2}", strs[0], strs[1], strs[2]);
                }
                else
                {
                    LbVersion.text = "Ver:" + vers;
                }
            }
            else
            {
                LbVersion.text = "Ver:" + vers;
            }
        }
    }


    #endregion approve function

    #region unity function
    void Start()
    {
        NetworkManager mgr = AppRoot.GetInstance<NetworkManager>();

        StartCoroutine(mgr.WaitDisconnect(0));
        mgr.SetErrorKick(false);

        // The value set here is the one StartLogin, WaitStartLogin and OnRecheckUpdate pass to the
        // updater.
        mPlatId = 1;
        Debug.Log(mPlatId);

        mUpdater = AppRoot.GetInstance<GameUpdater>();
        // Registering here is what makes the updater call the IGameUpdater members below.
        // OnDestroy removes the registration.
        mUpdater.AddListener(this);
    }
    #endregion
    /// <summary>
    /// The "no" answer of the network-error dialogs, which quits the application.
    /// </summary>
    private void OnNo()
    {
        Application.Quit();
    }
    /// <summary>
    /// The "yes" answer after a failed list fetch. It repeats only GetServersInfo, so the default
    /// server is not chosen again by ConfirmServer.
    /// </summary>
    private void OnYes()
    {
        StartCoroutine(GetServersInfo());
    }
    private void Nothing()
    {
    }
    /// <summary>
    /// Stretches the bar along x in proportion to the texture width. With process 40 and a
    /// 500-pixel texture, scale.x becomes 200 and the label reads "40%". cur and total fill the
    /// download message.
    /// </summary>
    private void SetLoading(int process, int cur, int total)
    {
        Debug.Log(process);
        float TxProcessPercent = process / 100f;

        Vector3 scale = TxProcess.transform.localScale;
        scale.x = TxProcess.mainTexture.width * TxProcessPercent;
        TxProcess.transform.localScale = scale;
        LbProcess.text = string.Format("{0}%", process);
        LbLoadingMsg.text = string.Format("主君、更新パッケージをダウンロードしていますので（{0}/{1}）、しばらくお待ち下さい", cur, total);
    }
    #region 公告


    /// <summary>
    /// Tries the major notice host first and, on any error, the second host. Only the first entry
    /// of the reply is shown.
    /// </summary>
    IEnumerator NoticeCheck()
    {

        int platid = 1;

        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        string noticeServer = net.NoticeServer(platid, NetworkManager.EmHostType.Major);
        Debug.Log(noticeServer);
        // The same WWWExtra serves both attempts, so Error and Result are read from the last
        // request made.
        WWWExtra www = new WWWExtra(LoginPanel.Timeout, 3, 3f);
        yield return StartCoroutine(www.DoWWW(noticeServer));

        if (!string.IsNullOrEmpty(www.Error))
        {
            noticeServer = net.NoticeServer(platid, NetworkManager.EmHostType.Secend);
            yield return StartCoroutine(www.DoWWW(noticeServer));
        }

        if (!string.IsNullOrEmpty(www.Result))
        {
            string txt = www.Result;
            Debug.Log(txt);
            // The reply is a JSON array of strings, and its first element is itself JSON that is
            // parsed again into NoticeData. An empty Result ends the coroutine with no notice.
            string[] lst = JsonMapper.ToObject<string[]>(txt, true);

            GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
            if (lst != null)
            {
                if (lst.Length >= 1)
                {
                    NoticeData data = JsonMapper.ToObject<NoticeData>(lst[0], true);
                    if (data != null)
                    {
                        gui.ShowNot(data);
                    }
                }
            }
        }
        else
        {
            yield break;
        }


    }



    #endregion
    /// <summary>
    /// 获取服务器列表
    /// </summary>
    /// <returns></returns>
    IEnumerator GetServersInfo()
    {
        // The loading overlay stays up for the whole fetch, and every path reaches HideNetLoading
        // at the end.
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowNetLoading(1f);
        NetworkManager nm = AppRoot.GetInstance<NetworkManager>();
        // pf and area stay 1 and 2 whatever NetType is. The stored version name is sent with them.
        int pf = 1;
        int area = 2;
        switch (nm.NetType)
        {
            case NetworkManager.EmNetType.Public: //羊城服
            case NetworkManager.EmNetType.PublicTest: //信享服
            case NetworkManager.EmNetType.Release://正式服
                break;
        }

        if (nm.NetType == NetworkManager.EmNetType.Release)
        {
        }

        string code = LocalStoreData.SGame.VersionName;

        string server = nm.Servers(pf, area, code, NetworkManager.EmHostType.Major);
        Debug.Log("Server:" + server);
        WWWExtra www = new WWWExtra(LoginPanel.Timeout, 3, 3f);
        yield return StartCoroutine(www.DoWWW(server));

        if (!string.IsNullOrEmpty(www.Error))
        {
            server = nm.Servers(pf, area, code, NetworkManager.EmHostType.Secend);
            Debug.Log("Server:" + server);
            yield return StartCoroutine(www.DoWWW(server));
        }

      
        if (!string.IsNullOrEmpty(www.Result))
        {
            string txt = www.Result;
            Debug.Log(txt);
            // m_infos is replaced only when a reply arrives. After a failed fetch the previous
            // list stays in place and ConfirmServer goes on with it.
            m_infos = JsonMapper.ToObject<ServerRes>(txt, true);
            if (m_infos != null)
            {
            	if(m_infos.server_list!=null)
            	{
	                foreach (ServerInfoItem ser in m_infos.server_list)
	                {
	                    // Each item is given the response-wide play_switch, so the chosen item
	                    // carries it. InitSetServerInfo copies it into CacheData.Switch.
	                    ser.play_switch = m_infos.play_switch;
	                }
	                CacheData.server_list = m_infos.server_list;
            	}

            }
        }
        else
        {
            string msg = LocalizationManager.GetCommonWord("CommonError_Net");
            // Yes retries this fetch and No quits.
            gui.ShowConfirm(msg, OnYes, OnNo);
        }

        gui.HideNetLoading();
    }

    /// <summary>
    /// Applies a server the player picked from the list and closes the list. Unlike
    /// InitSetServerInfo it publishes nothing to CacheData. m_infos.recommend must be non-null
    /// whenever m_infos is set, because Contains is called on it directly.
    /// </summary>
    private void SetServerInfo(ServerInfoItem serverInfo, bool isrencent)
    {
        Logininfo.Server = serverInfo;
        string fmt = Config.Get("login_id");
        string nameFmt = string.Format(fmt, serverInfo.id);
        if (m_infos != null)
        {

            // Recommended servers get a yellow-green colour and others red. A closed server is
            // always grey, even when recommended. The "sp26" badge appears only for recommended
            // ids.
            Color co = m_infos.recommend.Contains(serverInfo.id)
                ? new Color(192 / 255f, 250 / 255f, 37 / 255f)
                : new Color(255 / 255f, 65 / 255f, 65 / 255f);

            if (!serverInfo.isopen)
            {
                co = new Color(128 / 255f, 128 / 255f, 128 / 255f);
            }

            string spName;
            if (m_infos.recommend.Contains(serverInfo.id))
            {
                SpState.enabled = true;
                SpState.spriteName = "sp26";
                spName = "sp26";
                // 新
            }
            else
            {
                spName = null;
                SpState.enabled = false;
            }
            SpState.MakePixelPerfect();
            LabelServer.color = co;
            LabelID.color = co;

            if (isrencent)
            {
                // The recent row is refreshed only when isrencent is true. OnServerControlSelect
                // always passes false, so a manual pick leaves that row unchanged.
                Recent.SetInfo(nameFmt, spName, serverInfo, co);
            }
        }

        LabelServer.text = serverInfo.name;
        LabelID.text = nameFmt;

        ServerListGo.SetActive(false);
    }

    /// <summary>
    /// Applies the default server chosen by ConfirmServer. It also stores Logininfo and the
    /// server's play_switch on CacheData, and it hides the Isrencent object when the choice is not
    /// flagged as recent. Colours and badge follow the same rule as SetServerInfo.
    /// </summary>
    private void InitSetServerInfo(ServerInfoItem serverInfo, bool isrencent)
    {
        Logininfo.Server = serverInfo;
        CacheData.Tencent_Logininfo = Logininfo;
        CacheData.Switch = serverInfo.play_switch;
        string fmt = Config.Get("login_id");
        string nameFmt = string.Format(fmt, serverInfo.id);
        if (m_infos != null)
        {
            Color co = m_infos.recommend.Contains(serverInfo.id)
                ? new Color(192 / 255f, 250 / 255f, 37 / 255f)
                : new Color(255 / 255f, 65 / 255f, 65 / 255f);

            if (!serverInfo.isopen)
            {
                co = new Color(128 / 255f, 128 / 255f, 128 / 255f);
            }


            string spName;
            if (m_infos.recommend.Contains(serverInfo.id))
            {
                SpState.enabled = true;
                SpState.spriteName = "sp26";
                spName = "sp26";
                // 新
            }
            else
            {
                SpState.enabled = false;
                spName = null;
            }
            SpState.MakePixelPerfect();
            LabelServer.color = co;
            LabelID.color = co;

            if (isrencent)
            {
                Recent.SetInfo(nameFmt, spName, serverInfo, co);
            }
            else
            {
                Isrencent.SetActive(false);
            }
        }


        LabelServer.text = serverInfo.name;
        LabelID.text = nameFmt;
    }

    public bool IsYk = false;

    /// <summary>
    /// The account server's sign-in address for the account-and-password path (Denglu).
    /// </summary>
    public string SignInUrl = "https://account.example/oapi/signin";
    void Update()
    {
        // Each placeholder label is shown only while its input text is empty.
        LabelNameDes.enabled = string.IsNullOrEmpty(LabelName.text);
        LabelPswDes.enabled = string.IsNullOrEmpty(LabelPsw.text);
    }

    /// <summary>
    /// Handles the account server's reply. A parse exception is swallowed and leaves d null, and a
    /// null result or uid 0 both count as failure. Only uid and sid are kept before the server list
    /// is loaded.
    /// </summary>
    void OnSignInReply(string str)
    {
        webLogin d = null;
        try
        {
            d = JsonMapper.ToObject<webLogin>(str, true);
        }
        catch (Exception)
        {
        }
        if (d == null || d.uid == 0)
        {
            OnLoginFailed();
            return;
        }
        CacheData.M_GatLoginInfo = new GatLoginInfo();
        CacheData.M_GatLoginInfo.uid = d.uid;
        CacheData.M_GatLoginInfo.sid = d.sid;
        Debug.Log(str);
        Debug.Log("Test11111111111");
        StartCoroutine(ConfirmServer());

    }

    /// <summary>
    /// Builds the account-and-password sign-in request. The signature is an MD5 of name, password,
    /// app id, the integer time from MathHelp.ConvertDateTimeInt and the sign key, concatenated in
    /// that order, and the same time value is sent as the time parameter.
    /// </summary>
    void Denglu()
    {
        RedPointManager data = AppRoot.GetInstance<RedPointManager>();

        System.DateTime dtTime = DateTime.Now;
        int resetTimelong = MathHelp.ConvertDateTimeInt(dtTime);

        string name = LabelName.text;
        string psw = LabelPsw.text;
        string gameKey = "YOUR_GAME_KEY";
        string appid = "YOUR_APP_ID";
        string md5Key = "YOUR_SIGN_KEY";

        string sig = MD5Help.CalMd5(name + psw + appid + resetTimelong + md5Key);
        Debug.Log(sig);
        Debug.Log(resetTimelong);
        // Only the name and the password are URL-escaped. The app id and the signature go in as
        // they are.
        string escapedPsw = WWW.EscapeURL(psw);
        string url = SignInUrl + "?uname=" + WWW.EscapeURL(name) + "&password=" + escapedPsw + "&fuid=abc&appid=" + appid + "&sig=" + sig + "&time=" + resetTimelong;
        WWW req = new WWW(url);

        // The logged copy replaces the escaped password with asterisks. This works because the
        // fuid parameter always follows the password, so the "&" after it is always present.
        Debug.Log("URL::" + url.Replace("&password=" + escapedPsw + "&", "&password=***&"));

        StartCoroutine(WaitLogin(req));
    }

    /// <summary>
    /// Polls the request once per frame. The timeout uses realtimeSinceStartup, so time scaling
    /// does not stretch it, and after 30 seconds the request is disposed and the failure path runs.
    /// An error reply also fails. Otherwise the text goes to OnSignInReply.
    /// </summary>
    private IEnumerator WaitLogin(WWW req)
    {
        float start = Time.realtimeSinceStartup;
        while (!req.isDone)
        {
            if (Time.realtimeSinceStartup - start > LoginPanel.Timeout)
            {
                req.Dispose();
                OnLoginFailed();
                yield break;
            }
            yield return null;
        }
        if (!string.IsNullOrEmpty(req.error))
        {
            OnLoginFailed();
            yield break;
        }
        OnSignInReply(req.text);
    }

    /// <summary>
    /// Brings back the form and the button that OnLoginClick hid, so the player can try again, and
    /// shows the common network error.
    /// </summary>
    private void OnLoginFailed()
    {
        InputGo.SetActive(true);
        BtnInput.SetActive(true);
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowWord(LocalizationManager.GetCommonWord("CommonError_Net"));
    }

    #region wechat event
    /// <summary>
    /// An empty account only shows a message. Otherwise the form is hidden, and the typed password
    /// decides the path.
    /// </summary>
    void OnLoginClick(GameObject sender)
    {
        Logininfo.Account = LabelName.text;
        Logininfo.Token = LabelPsw.text;

        if (string.IsNullOrEmpty(Logininfo.Account))
        {

            GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
            gui.ShowWord(LocalizationManager.GetShowWord("RoleNameNull"));
        }
        else
        {
            InputGo.SetActive(false);
            BtnInput.SetActive(false);

            // With no password, the account server is skipped and the typed name goes straight to
            // server selection as the account.
            if (string.IsNullOrEmpty(LabelPsw.text))
            {
                StartCoroutine(ConfirmServer());
            }
            else
            {
                Denglu();
            }

            CacheData.Tencent_Logininfo = Logininfo;
        }



    }
    /// <summary>
    ///按钮点击后的选择Server  ServerBtn
    /// </summary>
    /// <param name="sender"></param>
    void OnServerClick(GameObject sender)
    {
        // The list panel opens on every click, but its contents are built only once, from the
        // first m_infos available.
        ServerListGo.SetActive(true);

        if (m_infos == null)
            return;

        if (m_dic.Count > 0)
        {
            return;
        }

        string fmt = Config.Get("login_id");

        int all = m_infos.server_list.Count;
        int pageNum = 0;
        m_areaCount = all;
        if (all > 0)
        {
            // a is the page count rounded up. With 45 servers, a is 2 and b is 5, so a becomes 3.
            // With 20 or fewer servers a is forced to 1 and moins20 is set.
            int a = (int)Mathf.FloorToInt(all / 20f);
            int b = all % 20;
            bool moins20 = false;
            if (b > 0)
            {
                a = a + 1;
            }

            if (all <= 20)
            {
                moins20 = true;
                a = 1;
            }

            m_moins20 = moins20;


            pageNum = a;
            bool isquch = false;
            List<string> mList = LocalStoreData.SGame.GetRecentServers();
            // The recent-servers tile is built first with page -1 and keyed 10000. Its name "0"
            // differs from the page tiles, which are all named 999 minus the page count.
            GameObject bigObjInit = GameObject.Instantiate(BigAreaControlPrefab) as GameObject;
            bigObjInit.transform.parent = Grid2.transform;
            bigObjInit.transform.localPosition = new Vector3(0, 0, -1);
            BigAreaControl controlInit = bigObjInit.GetComponent<BigAreaControl>();
            controlInit.Show(-1, -1, this.gameObject, false, false, mList.Count);
            m_dic.Add(10000, bigObjInit);
            bigObjInit.name = "0";
            UIForwardEvents forwardMsginit = bigObjInit.GetComponent<UIForwardEvents>();
            forwardMsginit.target = Grid2.transform.parent.gameObject;
            for (int i = 0; i < a; i++)
            {
                // Only the last page tile receives isquch as true.
                if (i == a - 1)
                {
                    isquch = true;
                }

                GameObject bigObj = GameObject.Instantiate(BigAreaControlPrefab) as GameObject;
                bigObj.transform.parent = Grid2.transform;
                bigObj.transform.localPosition = new Vector3(0, 0, -1);
                BigAreaControl control = bigObj.GetComponent<BigAreaControl>();
                control.Show(b, i + 1, this.gameObject, moins20, isquch, mList.Count);
                m_dic.Add(i + 1, bigObj);
                bigObj.name = (999 - a).ToString();
                UIForwardEvents forwardMsg = bigObj.GetComponent<UIForwardEvents>();
                forwardMsg.target = Grid2.transform.parent.gameObject;
            }
            // First content of the grid: the recent servers when more than one is stored,
            // otherwise every server when there are 20 or fewer, otherwise the last page. Recent
            // rows follow the stored order, and a recent id that appears twice in server_list
            // gives two rows.
            if (mList.Count > 1)
            {
                foreach (string ss in mList)
                {
                    foreach (ServerInfoItem data in m_infos.server_list)
                    {
                        if (ss == data.id)
                        {
                            ServerInfoItem newdata = data;
                            GameObject obj = GameObject.Instantiate(ServerControlPrefab) as GameObject;
                            obj.transform.parent = Grid.transform;
                            obj.transform.localPosition = Vector3.zero;
                            ServerControl control = obj.GetComponent<ServerControl>();
                            Color color;
                            string spName;
                            if (m_infos.recommend.Contains(newdata.id))
                            {
                                // 新
                                color = new Color(192 / 255f, 250 / 255f, 37 / 255f);
                                spName = "sp28";
                            }
                            else
                            {
                                color = new Color(255 / 255f, 65 / 255f, 65 / 255f);
                                spName = null;
                            }

                            if (!newdata.isopen)
                            {
                                color = new Color(128 / 255f, 128 / 255f, 128 / 255f);
                            }


                            string fmtMsg = string.Format(fmt, newdata.id);

                            control.SetInfo(fmtMsg, spName, newdata, color);

                            UIButtonMessage button = obj.GetComponent<UIButtonMessage>();
                            button.target = this.gameObject;
                            UIForwardEvents forwardMsg = obj.GetComponent<UIForwardEvents>();
                            forwardMsg.target = Grid.transform.parent.gameObject;
                        }
                    }
                }
                Grid.Reposition();
            }
            else
            {
                if (m_moins20)
                {
                    foreach (ServerInfoItem data in m_infos.server_list)
                    {
                        ServerInfoItem newdata = data;
                        GameObject obj = GameObject.Instantiate(ServerControlPrefab) as GameObject;
                        obj.transform.parent = Grid.transform;
                        obj.transform.localPosition = Vector3.zero;
                        ServerControl control = obj.GetComponent<ServerControl>();
                        Color color;
                        string spName;
                        if (m_infos.recommend.Contains(newdata.id))
                        {
                            // 新
                            color = new Color(192 / 255f, 250 / 255f, 37 / 255f);
                            spName = "sp28";
                        }
                        else
                        {
                            color = new Color(255 / 255f, 65 / 255f, 65 / 255f);
                            spName = null;
                        }

                        if (!newdata.isopen)
                        {
                            color = new Color(128 / 255f, 128 / 255f, 128 / 255f);
                        }


                        string fmtMsg = string.Format(fmt, newdata.id);

                        control.SetInfo(fmtMsg, spName, newdata, color);

                        UIButtonMessage button = obj.GetComponent<UIButtonMessage>();
                        button.target = this.gameObject;
                        UIForwardEvents forwardMsg = obj.GetComponent<UIForwardEvents>();
                        forwardMsg.target = Grid.transform.parent.gameObject;
                    }
                    Grid.Reposition();
                }
                else
                {
                    int begin4 = 0;
                    int end4 = pageNum - 1;

                    // Starts at the last page. With 45 servers, pageNum is 3, so the rows cover
                    // indices 40 to 44. begin4 caps a page at 20 rows.
                    for (int i = end4 * 20; i < all; i++)
                    {
                        if (begin4 >= 20)
                        {
                            break;
                        }

                        GameObject obj = GameObject.Instantiate(ServerControlPrefab) as GameObject;
                        obj.transform.parent = Grid.transform;
                        obj.transform.localPosition = Vector3.zero;
                        ServerControl control = obj.GetComponent<ServerControl>();
                        Color color;
                        string spName;
                        if (m_infos.recommend.Contains(m_infos.server_list[i].id))
                        {
                            // 新
                            color = new Color(192 / 255f, 250 / 255f, 37 / 255f);
                            spName = "sp28";
                        }
                        else
                        {
                            color = new Color(255 / 255f, 65 / 255f, 65 / 255f);
                            spName = null;
                        }

                        if (!m_infos.server_list[i].isopen)
                        {
                            color = new Color(128 / 255f, 128 / 255f, 128 / 255f);
                        }


                        string fmtMsg = string.Format(fmt, m_infos.server_list[i].id);

                        control.SetInfo(fmtMsg, spName, m_infos.server_list[i], color);

                        UIButtonMessage button = obj.GetComponent<UIButtonMessage>();
                        button.target = this.gameObject;
                        UIForwardEvents forwardMsg = obj.GetComponent<UIForwardEvents>();
                        forwardMsg.target = Grid.transform.parent.gameObject;
                        begin4++;
                    }
                    Grid.Reposition();
                }
            }
        }
    }
    /// <summary>
    /// Called with a tile's key from m_dic and its object. The key is removed before the loop so
    /// that only the other tiles get ReturnState, and then it is added back. The grid is then
    /// refilled for that page.
    /// </summary>
    public void OtherGameobj(int page, GameObject obj)
    {
        ClearGrid();
        m_dic.Remove(page);
        BigAreaControl controlTemp = obj.GetComponent<BigAreaControl>();
        controlTemp.SelectState();
        foreach (KeyValuePair<int, GameObject> de in m_dic)
        {
            BigAreaControl control = de.Value.GetComponent<BigAreaControl>();
            control.ReturnState();
        }
        m_dic.Add(page, obj);
        string fmt = Config.Get("login_id");
        int temp = 0;

        // Key 10000 lists the stored recent servers, in stored order.
        if (page == 10000)
        {
            List<string> mList = LocalStoreData.SGame.GetRecentServers();
            foreach (string ss in mList)
            {
                foreach (ServerInfoItem data in m_infos.server_list)
                {
                    if (ss == data.id)
                    {
                        ServerInfoItem newdata = data;
                        GameObject obj4 = GameObject.Instantiate(ServerControlPrefab) as GameObject;
                        obj4.transform.parent = Grid.transform;
                        obj4.transform.localPosition = Vector3.zero;
                        ServerControl control = obj4.GetComponent<ServerControl>();
                        Color color;
                        string spName;
                        if (m_infos.recommend.Contains(newdata.id))
                        {
                            // 新
                            color = new Color(192 / 255f, 250 / 255f, 37 / 255f);
                            spName = "sp28";
                        }
                        else
                        {
                            color = new Color(255 / 255f, 65 / 255f, 65 / 255f);
                            spName = null;
                        }
                        if (!newdata.isopen)
                        {
                            color = new Color(128 / 255f, 128 / 255f, 128 / 255f);
                        }

                        string fmtMsg = string.Format(fmt, newdata.id);

                        control.SetInfo(fmtMsg, spName, newdata, color);

                        UIButtonMessage button = obj4.GetComponent<UIButtonMessage>();
                        button.target = this.gameObject;
                        UIForwardEvents forwardMsg = obj4.GetComponent<UIForwardEvents>();
                        forwardMsg.target = Grid.transform.parent.gameObject;
                    }
                }
            }
            Grid.Reposition();
            Vector3 tempVec = Grid.gameObject.transform.localPosition;
            float x = tempVec.x;
            float z = Grid.gameObject.transform.localPosition.z;
            // After each refill the grid is moved back to the same fixed local y, keeping its x
            // and z.
            Grid.gameObject.transform.localPosition = new Vector3(x, 161.731f, z);
            return;
        }
        // Page 1 shows the first 20 servers in list order.
        if (page == 1)
        {
            foreach (ServerInfoItem data in m_infos.server_list)
            {
                if (temp >= 20)
                {
                    break;
                }
                ServerInfoItem newdata = data;
                GameObject obj3 = GameObject.Instantiate(ServerControlPrefab) as GameObject;
                obj3.transform.parent = Grid.transform;
                obj3.transform.localPosition = Vector3.zero;
                ServerControl control = obj3.GetComponent<ServerControl>();
                Color color;
                string spName;
                if (m_infos.recommend.Contains(newdata.id))
                {
                    // 新
                    color = new Color(192 / 255f, 250 / 255f, 37 / 255f);
                    spName = "sp28";
                }
                else
                {
                    color = new Color(255 / 255f, 65 / 255f, 65 / 255f);
                    spName = null;
                }
                if (!newdata.isopen)
                {
                    color = new Color(128 / 255f, 128 / 255f, 128 / 255f);
                }

                string fmtMsg = string.Format(fmt, newdata.id);

                control.SetInfo(fmtMsg, spName, newdata, color);

                UIButtonMessage button = obj3.GetComponent<UIButtonMessage>();
                button.target = this.gameObject;
                UIForwardEvents forwardMsg = obj3.GetComponent<UIForwardEvents>();
                forwardMsg.target = Grid.transform.parent.gameObject;
                temp++;
            }
            Grid.Reposition();
            Vector3 tempVec = Grid.gameObject.transform.localPosition;
            float x = tempVec.x;
            float z = Grid.gameObject.transform.localPosition.z;
            Grid.gameObject.transform.localPosition = new Vector3(x, 161.731f, z);
        }
        else
        {
            // Page p starts at index (p-1)*20. With 45 servers, page 2 shows indices 20 to 39 and
            // page 3 shows 40 to 44.
            for (int i = (page - 1) * 20; i < m_infos.server_list.Count; i++)
            {
                if (temp >= 20)
                {
                    break;
                }
                ServerInfoItem newdata2 = m_infos.server_list[i];
                GameObject obj2 = GameObject.Instantiate(ServerControlPrefab) as GameObject;
                obj2.transform.parent = Grid.transform;
                obj2.transform.localPosition = Vector3.zero;
                ServerControl control = obj2.GetComponent<ServerControl>();
                Color color;
                string spName;
                if (m_infos.recommend.Contains(newdata2.id))
                {
                    // 新
                    color = new Color(192 / 255f, 250 / 255f, 37 / 255f);
                    spName = "sp28";
                }
                else
                {
                    color = new Color(255 / 255f, 65 / 255f, 65 / 255f);
                    spName = null;
                }

                if (!newdata2.isopen)
                {
                    color = new Color(128 / 255f, 128 / 255f, 128 / 255f);
                }

                string fmtMsg = string.Format(fmt, newdata2.id);

                control.SetInfo(fmtMsg, spName, newdata2, color);

                UIButtonMessage button = obj2.GetComponent<UIButtonMessage>();
                button.target = this.gameObject;
                UIForwardEvents forwardMsg = obj2.GetComponent<UIForwardEvents>();
                forwardMsg.target = Grid.transform.parent.gameObject;
                temp++;
            }
            Grid.Reposition();
            Vector3 tempVec2 = Grid.gameObject.transform.localPosition;
            float x2 = tempVec2.x;
            float z2 = Grid.gameObject.transform.localPosition.z;
            Grid.gameObject.transform.localPosition = new Vector3(x2, 161.731f, z2);
        }
    }

    private void ClearGrid()
    {
        // The count is read once. DestroyImmediate removes a child at once and the rest shift
        // down, so index 0 is destroyed each time until the grid is empty.
        int chirldCount = Grid.transform.childCount;
        for (int i = 0; i < chirldCount; i++)
        {
            Transform trans = Grid.transform.GetChild(0);
            GameObject.DestroyImmediate(trans.gameObject);
        }
    }

    /// <summary>
    /// Server rows send their clicks here because each button's target is this object. The row's
    /// Data becomes the selection.
    /// </summary>
    void OnServerControlSelect(GameObject sender)
    {
        ServerControl selectControl = sender.GetComponent<ServerControl>();
        SetServerInfo(selectControl.Data, false);
    }

    void OnGuestLogin(GameObject sender)
    {
        // Removing before adding keeps exactly one subscription, however often the button is
        // pressed.
        m_plusin.OnLoginInfo -= OnGatLogin;
        m_plusin.OnLoginInfo += OnGatLogin;
        m_plusin.GatLogin();
    }

    /// <summary>
    /// The platform's sign-in answer: its user stands for the account, as Test does for the
    /// account server's answer.
    /// </summary>
    void OnGatLogin(GatLoginInfo info)
    {
        // The platform uid, as text, becomes the account and the sid becomes the token. The whole
        // info object is also cached before the server list is loaded.
        CacheData.M_GatLoginInfo = info;
        Logininfo.Account = info.uid.ToString();
        Logininfo.Token = info.sid;
        CacheData.Tencent_Logininfo = Logininfo;
        StartCoroutine(ConfirmServer());
    }

    /// <summary>
    /// Resets m_time and calls the method named WaitCountDown every second, starting after one
    /// second. HideCountDown cancels it by the same string, so both names must stay in step with
    /// that method.
    /// </summary>
    void StartCountDown()
    {
        m_time = 0;
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowNetLoading(1f);
        InvokeRepeating("WaitCountDown", 1, 1);
    }

    void HideCountDown(string msgkey)
    {
        // The tip text is looked up from msgkey, and then the loading overlay and the repeating
        // call stop together.
        string str = LocalizationManager.GetTencentLoginErrror(msgkey);

        GameUIManager.ShowTipWord(str);
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.HideNetLoading();
        CancelInvoke("WaitCountDown");
    }

    /// <summary>
    /// Loads the server list and chooses a default server. If no list was ever received, it stops
    /// with the server panel still hidden.
    /// </summary>
    IEnumerator ConfirmServer()
    {
        InputGo.SetActive(false);

        yield return StartCoroutine(GetServersInfo());

        if (m_infos == null)
            yield break;

        if (m_infos.server_list == null)
            m_infos.server_list = new List<ServerInfoItem>();

        if (m_infos.server_list.Count == 1)
        {
            // With a single server, that server is applied, and it is flagged as recent only when
            // it is recommended.
            bool isrencent = m_infos.recommend.Contains(m_infos.server_list[0].id);
            InitSetServerInfo(m_infos.server_list[0], isrencent);
        }
        else
        {
            ServerInfoItem rser = null;
            ServerInfoItem cur = null;
            List<string> recmd = m_infos.recommend;
            for (int i = 0; i < m_infos.server_list.Count; i++)
            {
                ServerInfoItem item = m_infos.server_list[i];
                // The stored server is compared as "api,host,port". The first match ends the scan,
                // so rser is the last recommended server seen before that match, or the last one
                // in the whole list when nothing matches.
                string str = item.api + "," + item.socket_host + "," + item.socket_port;
                string save = LocalStoreData.SGame.Server;
                if (str == save)
                {
                    cur = item;
                    break;
                }
                else
                {
                    if (recmd.Contains(item.id))
                    {
                        rser = item;
                    }
                }
            }

            // The priority is the stored server (flagged recent), then a recommended one, then the
            // first in the list. An empty list selects nothing.
            if (cur != null)
            {
                InitSetServerInfo(cur, true);
            }
            else if (rser != null)
            {
                InitSetServerInfo(rser, false);
            }
            else if (m_infos.server_list.Count > 0)
            {
                InitSetServerInfo(m_infos.server_list[0], false);
            }
        }
        // The server panel opens even when the list is empty.
        ServerGo.SetActive(true);
    }

    void OnEnterGameBtnClick(GameObject sender)
    {
        DoEnterGame();
    }


    /// <summary>
    /// Does nothing until a server is selected. A closed server only shows a message built from
    /// localized pieces.
    /// </summary>
    void DoEnterGame()
    {
        if (Logininfo.Server != null)
        {
            if (Logininfo.Server.isopen)
            {
                GameManager.DoLogin(Logininfo);
                // The server is recorded as recent after DoLogin is called, which is what later
                // fills the recent tile and the recent list.
                LocalStoreData.SGame.AddRecentServer(Logininfo.ServerID);

            }
            else
            {
                GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("LoginPanel.cs_11") + LocalizationManager.Instance.GATData.Get("LoginPanel.cs_3") + LocalizationManager.Instance.GATData.Get("LoginPanel.cs_12") + LocalizationManager.Instance.GATData.Get("LoginPanel.cs_3") + LocalizationManager.Instance.GATData.Get("LoginPanel.cs_13"));
            }
        }
    }
    #endregion wechat event

    #region ApprodInfo
    /// <summary>
    /// 发起登录
    /// </summary>
    public void StartLogin(bool ishand = false)
    {
        // ishand is kept until the update flow ends. Then WaitInit passes it to InitPanel, which
        // turns it into Logininfo.MustVerify.
        m_ishand = ishand;
        mUpdater.VersionCheck(mPlatId);
    }

    public IEnumerator WaitStartLogin(bool ishand)
    {
        m_ishand = ishand;
        // Same as StartLogin, but a caller can yield on it until the version check coroutine has
        // finished.
        yield return StartCoroutine(mUpdater._VersionCheck(mPlatId));
    }

    public GameObject Isrencent;

    private bool m_moins20 = false;
    private int m_areaCount;
    private ServerRes m_infos;
    private PlusinUnitySend m_plusin;
    private float m_time;
    private bool m_ishand;
    /// <summary>
    /// 初始化登录面板
    /// </summary>
    /// <param name="ishand">是否命令确认账号</param>
    void InitPanel(bool ishand)
    {
        Logininfo.MustVerify = ishand;

        // Loads the server list straight away. The account itself comes later, from the form or
        // from the platform login.
        StartCoroutine(ConfirmServer());
    }

    void OnDestroy()
    {
        if (mUpdater != null)
        {
            // Unregisters from the updater so it no longer calls a destroyed panel.
            mUpdater.DeleteListener(this);
        }
    }
    #endregion ApprodInfo

    internal void OnBackBtnClick()
    {
        // Clears the cached platform login, signs out through the plug-in and wipes local data
        // except app data. Then it restarts the whole flow with ishand true, so MustVerify ends up
        // set.
        CacheData.M_GatLoginInfo = null;

        AppRoot.GetInstance<PlusinUnitySend>().GatSignOut();

        LocalStoreData.ClearAllExceptApp(false);

        ServerGo.SetActive(false);
        ServerListGo.SetActive(false);

        LbInfo.text = string.Empty;

        StartLogin(true);
    }

    #region Update

    /// <summary>
    /// 玩家选择更新游戏版本
    /// </summary>
    void OnUpdateRes()
    {
        // The "yes" answer of the update prompt, which hands the download over to the updater.
        mUpdater.WaitUpdateRes();
    }

    public void GameUpdaterError()
    {
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.HideNetLoading();
        string msg = LocalizationManager.GetCommonWord("CommonError_Net");
        // When the updater reports an error, Yes repeats the version check with mPlatId and No
        // quits.
        gui.ShowConfirm(msg, OnRecheckUpdate, OnNo);
    }

    void OnRecheckUpdate()
    {
        mUpdater.VersionCheck(mPlatId);
    }

    public void GameUpdateNeed(List<ResUpdateInfo> updateres)
    {
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();

        bool isPackage = false;
        double size = 0;
        int cou = 0;
        // A null list gives zero entries and a size of 0. Sizes are added as given: two entries of
        // 1.5 and 2.25 show "3.75" through the {1:0.00} format.
        if (updateres != null)
        {
            cou = updateres.Count;
            foreach (ResUpdateInfo info in updateres)
            {
                size += info.Size;
                if (info.NeedPackageUpdate)
                {
                    if (!isPackage)
                    {
                        isPackage = true;
                    }
                }
            }
        }

        string msg = string.Format("主君殿、朝廷より{0}\u0008個のパッケージがリリスされました（合計{1:0.00}MB）。早く更新しましょう！", cou, size);

        // If any entry needs a package update, the prompt has no cancel action and the player can
        // only update. Otherwise cancelling skips the download and goes to GameUpdateEnd.
        if (isPackage)
        {
            gui.ShowConfirm(msg, OnUpdateRes, null);

        }
        else
        {
            gui.ShowConfirm(msg, OnUpdateRes, GameUpdateEnd);
        }
    }

    public void GameUpdateCheckStart()
    {
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        // The updater brackets its check with CheckStart and CheckEnd, which show and hide the
        // overlay.
        gui.ShowNetLoading(1f);
    }

    public void GameUpdateCheckEnd()
    {
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.HideNetLoading();
    }

    public void GameUpdateResEnd()
    {
        // The progress panel is shown only between GameUpdateResStart and GameUpdateResEnd, and
        // SetLoading fills it in the meantime.
        LoadingGO.SetActive(false);
    }

    public void GameUpdateResStart()
    {
        LoadingGO.SetActive(true);
    }

    public void GameUpdateSetLoading(int p, int index, int total)
    {
        SetLoading(p, index, total);
    }

    public void GameUpdateReDownLoad()
    {
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();


        // The Yes action hands control back to the updater's OnRedownload.
        gui.ShowConfirm("" + LocalizationManager.Instance.GATData.Get("LoginPanel.cs_20") + "" + LocalizationManager.Instance.GATData.Get("LoginPanel.cs_6") + LocalizationManager.Instance.GATData.Get("LoginPanel.cs_21") + "", mUpdater.OnRedownload, null);
    }

    public void GameUpdateEnd()
    {
        // Entry point for the rest of login. It is reached when the updater finishes, or when an
        // optional update is declined.
        StartCoroutine(WaitInit());
    }

    private IEnumerator WaitInit()
    {
        // The notice fetch finishes before the panel starts loading the server list.
        yield return StartCoroutine(NoticeCheck());
        InitPanel(m_ishand);
    }
    #endregion Update
}
