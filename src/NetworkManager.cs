/*
 * Carries every game request and the chat socket. A request method names its api and field pairs
 * and hands them to Post, which builds the logic form with the current session token. Send waits
 * for the reply and Read decodes it. Methods returning IEnumerator do nothing until the caller
 * runs them with StartCoroutine, usually waiting on them; the void ones start themselves. Login
 * must come first, since its RoleRes sets the token and uid that Post and SocketLogin send. For
 * chat, a background thread reads the socket into a locked queue, and Update drains that queue on
 * the main thread, turning chunks into NetMsg frames for Dispatch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using LitJson;
using GameData;
using SerData;
using SelleTra.Gem;
using SelleTra.Warcraft;

/// <summary>
/// Talks to the game server. Every request posts a WWWGameLogicForm to index.php: the fields
/// (with "api" naming the request) travel as one JSON string run through NetComponent.Encrypt,
/// next to the session token. The reply text goes through NetComponent.Decrypt, is read first as
/// NetReciveMsg for its state and then as the reply type the caller's callback takes. A nonzero
/// state goes to the callback's owner when it has OnNetRevierError (INetReciver), otherwise to
/// GameUIManager.ShowError as "NetError:&lt;ErrorMsg&gt;"; the callback then is not called.
/// The chat socket carries NetMsg frames to the listeners added with AddListenner.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    public enum EmNetType
    {
        Local,
        Public,
        PublicTest,
        Release,
    }

    /// <summary>
    /// Sent as its number, 0 for Major and 1 for Secend, in the host query field.
    /// </summary>
    public enum EmHostType
    {
        Major,
        Secend,
    }

    /// <summary>
    /// Every address the client uses is derived from this one: server list, notice, login,
    /// index.php, and the chat socket (same host, port + 1).
    /// </summary>
    public static string ServerUrl = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL"))
        ? "http://127.0.0.1:8686/"
        : Environment.GetEnvironmentVariable("GAME_SERVER_URL");

    public EmNetType NetType = EmNetType.Release;

    /// <summary>
    /// Session token from the last RoleRes reply that carried one; it stays empty until Login
    /// succeeds and is sent with every Post and with the chat login.
    /// </summary>
    private string m_session = string.Empty;
    /// <summary>
    /// Uid from a RoleRes reply, sent as deviceId in the chat login frame.
    /// </summary>
    private string m_uid = string.Empty;
    private bool m_errorKick;

    private TcpClient m_socket;
    private NetworkStream m_stream;
    private Thread m_readThread;
    /// <summary>
    /// Raw chunks handed from the reader thread to Update; every access locks the queue itself.
    /// </summary>
    private readonly Queue<byte[]> m_received = new Queue<byte[]>();
    /// <summary>
    /// Receivers per opcode; a receiver added twice under one code is kept once.
    /// </summary>
    private readonly Dictionary<EmOpCode, List<IReciver>> m_listeners = new Dictionary<EmOpCode, List<IReciver>>();

    #region settings and addresses

    /// <summary>
    /// A URL without a final slash gets one and a URL with one is kept, so paths can be appended
    /// directly.
    /// </summary>
    public static string Host
    {
        get { return ServerUrl.EndsWith("/") ? ServerUrl : ServerUrl + "/"; }
    }

    public string Session
    {
        get { return m_session; }
    }

    public string Uid
    {
        get { return m_uid; }
    }

    /// <summary>
    /// The server-list address. Major and Secend both point at ServerUrl.
    /// </summary>
    public string Servers(int pf, int area, string code, EmHostType host)
    {
        // code is URL-escaped, with null sent as empty.
        return string.Format("{0}serverlist.php?pf={1}&area={2}&code={3}&host={4}", Host, pf, area,
            Uri.EscapeDataString(code ?? string.Empty), (int)host);
    }

    public string NoticeServer(int platid, EmHostType host)
    {
        return string.Format("{0}notice.php?plat={1}&host={2}", Host, platid, (int)host);
    }

    /// <summary>
    /// Set by GameUIManager on a fatal error: requests are dropped until LoginPanel clears it.
    /// </summary>
    public void SetErrorKick(bool kick)
    {
        m_errorKick = kick;
    }

    #endregion

    #region core

    /// <summary>
    /// Signs in through melvofenApi.php; the reply (a RoleRes) gives the session token used by
    /// every later request.
    /// </summary>
    public IEnumerator Login(LoginInfo info, Action<RoleRes> callBack)
    {
        // Built as a WWWGameLoginForm from Host and sent through Send directly, not through Post,
        // so no api field or session token is added. Null values go as empty strings, and
        // server_id is empty when no server is chosen.
        var form = new WWWGameLoginForm(Host);
        form.AddField("openid", info.Account ?? string.Empty);
        form.AddField("token", info.Token ?? string.Empty);
        form.AddField("server_id", info.Server != null ? info.Server.id : string.Empty);
        form.AddField("pf", info.Pf ?? string.Empty);
        form.AddField("device", info.SystemHardware ?? string.Empty);
        form.AddField("version", info.ClientVersion);
        yield return StartCoroutine(Send(form, "Login", callBack));
    }

    /// <summary>
    /// Posts api with the given name/value pairs and hands the typed reply to callBack.
    /// </summary>
    public IEnumerator Post<T>(string api, Action<T> callBack, params object[] fields) where T : GameResponseBase
    {
        // The token is read when the coroutine starts, so a request started before Login completes
        // carries the old or empty token.
        var form = new WWWGameLogicForm(Host, m_session, NetComponent.Encrypt);
        form.AddField("api", api);
        // Fields are read as name and value pairs: ("page", 2, "all", 1) adds page and all. A
        // trailing odd entry is ignored, and a name that isn't a string throws.
        for (int i = 0; i + 1 < fields.Length; i += 2)
        {
            form.AddField((string)fields[i], fields[i + 1]);
        }
        yield return StartCoroutine(Send(form, api, callBack));
    }

    private IEnumerator Send<T>(WWWGameFormBase form, string api, Action<T> callBack) where T : GameResponseBase
    {
        // A kick drops the request before anything is sent, without a callback.
        if (m_errorKick)
        {
            yield break;
        }
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        // The overlay needs its prefab; without one the request goes on unshown.
        bool loading = gui != null && gui.m_netloading != null;
        if (loading)
        {
            gui.ShowNetLoading(1f);
        }
        WWW www = form.Require();
        yield return www;
        // The overlay closes before any result handling, so every path below runs with it hidden.
        if (loading)
        {
            gui.HideNetLoading();
        }
        // Checked again after the wait, so a reply that arrives after a kick is discarded.
        if (m_errorKick)
        {
            yield break;
        }
        // A transport failure is logged and shown with the api name and the error, and the
        // callback is not called.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogWarning(api + " failed: " + www.error);
            if (gui != null)
            {
                gui.ShowException(api + " " + www.error);
            }
            yield break;
        }

        NetReciveMsg head;
        T res;
        string json;
        // A reply that fails to decrypt or parse is shown by api name only; the callback is not
        // called.
        if (!Read(www.text, out json, out head, out res))
        {
            if (gui != null)
            {
                gui.ShowException(api);
            }
            yield break;
        }
        // Any reply typed RoleRes refreshes the token and uid, even one with an error state; empty
        // values keep the old ones.
        if (res is RoleRes)
        {
            var role = res as RoleRes;
            if (!string.IsNullOrEmpty(role.sessionToken))
            {
                m_session = role.sessionToken;
            }
            if (!string.IsNullOrEmpty(role.uid))
            {
                m_uid = role.uid;
            }
        }
        if (head.state != 0)
        {
            OnStateError(api, form, res, callBack);
            yield break;
        }
        if (callBack != null)
        {
            // A null callback is allowed, as SaveGuideInfo uses.
            callBack(res);
        }
    }

    /// <summary>
    /// Maps the same decrypted JSON twice, once as the shared head and once as T; it returns false
    /// when decryption or mapping throws or when either result is null.
    /// </summary>
    private static bool Read<T>(string text, out string json, out NetReciveMsg head, out T res) where T : GameResponseBase
    {
        json = null;
        head = null;
        res = null;
        try
        {
            json = NetComponent.Decrypt(text);
            head = JsonMapper.ToObject<NetReciveMsg>(json, true);
            res = JsonMapper.ToObject<T>(json, true);
            return head != null && res != null;
        }
        catch (Exception e)
        {
            Debug.LogError("Bad reply: " + e.Message + "\n" + text);
            return false;
        }
    }

    /// <summary>
    /// The owner of the callback handles its own errors when it has OnNetRevierError (what
    /// INetReciver declares); other errors are shown by GameUIManager.
    /// </summary>
    private void OnStateError<T>(string api, WWWGameFormBase form, T res, Action<T> callBack) where T : GameResponseBase
    {
        // A delegate's Target is the instance its method is bound to. A lambda that captures
        // locals, like the one in ExchangeShopPanel.OnBuyClick, is bound to an object holding
        // those locals rather than to the panel, so its errors reach GameUIManager.
        object target = callBack != null ? callBack.Target : null;
        var reciver = target as INetReciver;
        if (reciver != null)
        {
            reciver.OnNetRevierError(res);
            return;
        }
        if (target != null)
        {
            // This lookup finds a public OnNetRevierError(GameResponseBase) on any owner,
            // including one that doesn't implement INetReciver.
            var method = target.GetType().GetMethod("OnNetRevierError", new[] { typeof(GameResponseBase) });
            if (method != null)
            {
                method.Invoke(target, new object[] { res });
                return;
            }
        }
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        if (gui != null)
        {
            // The text names the ErrorMsg member for res.state, or gives the bare number when the
            // enum has no such member; the api and the form's Args go with it as detail.
            gui.ShowError("NetError:" + ((ErrorMsg)res.state), LogType.Error, api + "\n" + form.Args, string.Empty, res.ExtraMsg);
        }
    }

    #endregion

    #region chat socket

    public bool SocketConnected
    {
        // CloseSocket nulls the client, so a closed socket reads false here.
        get { return m_socket != null && m_socket.Connected; }
    }

    public void AddListenner(EmOpCode code, IReciver reciver)
    {
        List<IReciver> list;
        if (!m_listeners.TryGetValue(code, out list))
        {
            list = new List<IReciver>();
            m_listeners.Add(code, list);
        }
        if (!list.Contains(reciver))
        {
            list.Add(reciver);
        }
    }

    /// <summary>
    /// Connects to the chat socket (ServerUrl's host, port + 1) and sends the login frame.
    /// </summary>
    public IEnumerator SocketLogin()
    {
        // An open connection is kept as it is; otherwise any half-closed client is released before
        // reconnecting.
        if (SocketConnected)
        {
            yield break;
        }
        CloseSocket();
        // The chat port is the server URL's port plus one: port 9000 gives 9001.
        var uri = new Uri(Host);
        var client = new TcpClient();
        var connect = client.ConnectAsync(uri.Host, uri.Port + 1);
        // The connect task is polled once per frame, so the main thread never blocks on it.
        while (!connect.IsCompleted)
        {
            yield return null;
        }
        if (connect.IsFaulted || !client.Connected)
        {
            Debug.LogWarning("Chat socket failed: " + (connect.Exception != null ? connect.Exception.GetBaseException().Message : "closed"));
            client.Close();
            yield break;
        }
        m_socket = client;
        m_stream = client.GetStream();
        // The reader runs as a background thread on this stream, so it doesn't keep the process
        // alive, and it hands chunks to Update through m_received.
        m_readThread = new Thread(ReadLoop) { IsBackground = true };
        m_readThread.Start(m_stream);
        // The login frame is sent silently, so a failed send shows no network tip. It carries
        // m_uid and the session token, which is why SocketLogin belongs after Login.
        NetSendMsg(new LoginSendMsg { deviceId = m_uid, sessionToken = m_session }, true);
    }

    /// <summary>
    /// Sends one frame. When the socket is down the message is dropped; unless silent, the
    /// player is told.
    /// </summary>
    public void NetSendMsg(NetSendMsg msg, bool silent = false)
    {
        if (!SocketConnected)
        {
            if (!silent)
            {
                GameUIManager.ShowTipWord(LocalizationManager.GetCommonWord("CommonError_Net"));
            }
            return;
        }
        byte[] bytes = NetMsg.Serialize(msg);
        try
        {
            // A failed write closes the socket, so later sends see SocketConnected as false.
            m_stream.Write(bytes, 0, bytes.Length);
        }
        catch (Exception e)
        {
            Debug.LogWarning("Chat send failed: " + e.Message);
            CloseSocket();
        }
    }

    /// <summary>
    /// With a wait of zero or less, the socket closes as soon as the coroutine starts.
    /// </summary>
    public IEnumerator WaitDisconnect(float wait)
    {
        if (wait > 0)
        {
            yield return new WaitForSeconds(wait);
        }
        CloseSocket();
    }

    /// <summary>
    /// Each read is copied into its own array because buffer is reused. A read of 0 at the remote
    /// close ends the thread, and so does the exception raised when CloseSocket closes the socket.
    /// </summary>
    private void ReadLoop(object state)
    {
        var stream = (NetworkStream)state;
        var buffer = new byte[4096];
        try
        {
            int n;
            while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                var part = new byte[n];
                Array.Copy(buffer, part, n);
                lock (m_received)
                {
                    m_received.Enqueue(part);
                }
            }
        }
        catch (Exception)
        {
            // The socket was closed.
        }
    }

    /// <summary>
    /// The queue isn't cleared here, so chunks already received are still dispatched by Update.
    /// </summary>
    private void CloseSocket()
    {
        if (m_socket != null)
        {
            m_socket.Close();
            m_socket = null;
            m_stream = null;
        }
    }

    /// <summary>
    /// Runs on the main thread, so listeners are always called there.
    /// </summary>
    void Update()
    {
        byte[] part = null;
        while (true)
        {
            // The lock is held only to take one chunk, so the reader thread isn't held up while
            // frames are handled.
            lock (m_received)
            {
                part = m_received.Count > 0 ? m_received.Dequeue() : null;
            }
            if (part == null)
            {
                break;
            }
            // Each chunk goes to NetMsg.Combine, which is then called with null until it returns
            // null, so every frame it can return from the chunks so far is dispatched in this
            // frame.
            for (NetMsg msg = NetMsg.Combine(part); msg != null; msg = NetMsg.Combine(null))
            {
                Dispatch(msg);
            }
        }
    }

    private void Dispatch(NetMsg msg)
    {
        if (msg is ErrorNetMsg)
        {
            Debug.LogWarning("Bad chat frame: " + msg.GetMsg());
            return;
        }
        // Targets are gathered first without repeats, so a receiver listed under several codes
        // hears a login or heartbeat once.
        var targets = new List<IReciver>();
        foreach (var pair in m_listeners)
        {
            // Login answers and heartbeats concern the connection, so every listener hears them.
            if (pair.Key == msg.Code || msg.Code == EmOpCode.Login || msg.Code == EmOpCode.Heart)
            {
                foreach (IReciver reciver in pair.Value)
                {
                    if (!targets.Contains(reciver))
                    {
                        targets.Add(reciver);
                    }
                }
            }
        }
        foreach (IReciver reciver in targets)
        {
            reciver.OnReciveMsg(msg);
        }
    }

    void OnDestroy()
    {
        // Destroying the manager closes the socket, which also ends the reader thread.
        CloseSocket();
    }

    #endregion

    #region requests without a reply callback

    /// <summary>
    /// Only the count of the reply is read.
    /// </summary>
    private class PvPCountRes : GameResponseBase
    {
        public int count;
    }

    /// <summary>
    /// Fills PlayerData.PVPCount, which callers wait on.
    /// </summary>
    public IEnumerator GetPVPCountRequire()
    {
        // On an error state the callback doesn't run and PVPCount keeps its old value.
        return Post<PvPCountRes>("GetPVPCountRequire", r => PlayerData.PVPCount = r.count);
    }

    public IEnumerator SaveGuideInfo(object nextId)
    {
        // With no callback, success is silent, while an error state has no owner and is shown
        // through GameUIManager.
        return Post<GameResponseBase>("SaveGuideInfo", null, "guide_id", nextId);
    }

    public IEnumerator GetGemDecompose(int gemId, int num)
    {
        return Post<GemDecomposeResponse>("GetGemDecompose", r =>
        {
            if (CacheData.ShowGemInfoUIItemData != null)
            {
                // Lowers the cached count by num, not below zero: 3 gems minus 5 leaves 0.
                CacheData.ShowGemInfoUIItemData.GemNum = Math.Max(0, CacheData.ShowGemInfoUIItemData.GemNum - num);
            }
            if (CacheData.mHandleGemDecomposeNotify != null)
            {
                CacheData.mHandleGemDecomposeNotify();
            }
        }, "gem_id", gemId, "count", num);
    }

    public IEnumerator GetGemWear(int gemId, int pos, int generalId)
    {
        return Post<GemWearResponse>("GetGemWear", r =>
        {
            if (CacheData.mHandleEquipmentGemNotify != null)
            {
                // pos goes to the server as a number and to the handler as a GemPosType.
                CacheData.mHandleEquipmentGemNotify((GemConfigItem.GemPosType)pos);
            }
        }, "gem_id", gemId, "pos", pos, "general_id", generalId);
    }

    public IEnumerator GetGemRemove(int gemId, int pos, int generalId)
    {
        return Post<GemRemoveResponse>("GetGemRemove", r =>
        {
            if (CacheData.mHandleUnLoadGemNotify != null)
            {
                CacheData.mHandleUnLoadGemNotify((GemConfigItem.GemPosType)pos);
            }
        }, "gem_id", gemId, "pos", pos, "general_id", generalId);
    }

    public IEnumerator GetGemUpgrade(int itemId, int pos, int generalId, int oldItemId)
    {
        return Post<GemUpgradeResponse>("GetGemUpgrade", r =>
        {
            if (CacheData.mHandleGemUpgradeNotify != null)
            {
                CacheData.mHandleGemUpgradeNotify();
            }
        }, "item_id", itemId, "pos", pos, "general_id", generalId, "old_item_id", oldItemId);
    }

    public IEnumerator GetEquipmentWarcraft(int generalId, int pos, string id)
    {
        return Post<EquipmentWarcraftResponse>("GetEquipmentWarcraft", r =>
        {
            if (CacheData.mHandleEquipmentWarcraftNotify != null)
            {
                // The whole reply goes to the handler, which runs only when set.
                CacheData.mHandleEquipmentWarcraftNotify(r);
            }
        }, "general_id", generalId, "pos", pos, "id", id);
    }

    public IEnumerator OnUnLoadWarcraft(int generalId, int pos, string id)
    {
        return Post<EquipmentWarcraftResponse>("OnUnLoadWarcraft", r =>
        {
            if (CacheData.mHandleUnLoadWarcraftNotify != null)
            {
                CacheData.mHandleUnLoadWarcraftNotify(r);
            }
        }, "general_id", generalId, "pos", pos, "id", id);
    }

    public void BuyEngry(Action<GameResponseBase> callBack)
    {
        // Starts its own coroutine on this manager and returns, so the caller can't wait on it;
        // the reply arrives only through callBack.
        StartCoroutine(Post("BuyEngry", callBack));
    }

    public void BuyWine(Action<GameResponseBase> callBack)
    {
        StartCoroutine(Post("BuyWine", callBack));
    }

    public void GetBuyWarcraftBag(Action<BuyWarcraftBagResponse> callBack)
    {
        StartCoroutine(Post("GetBuyWarcraftBag", callBack));
    }

    public void GetEmailList(Action<EmailRes> callBack, int page, bool all)
    {
        // all is sent as 1 or 0.
        StartCoroutine(Post("GetEmailList", callBack, "page", page, "all", all ? 1 : 0));
    }

    #endregion

    #region battle security

    public IEnumerator BeforeBattleSecurity(string content, Action<GameResponseBase> callBack)
    {
        return Post("BeforeBattleSecurity", callBack, "content", content);
    }

    public IEnumerator AfterBattleSecurity1(string content, Action<GameResponseBase> callBack)
    {
        return Post("AfterBattleSecurity1", callBack, "content", content);
    }

    public IEnumerator AfterBattleSecurity2(string content, Action<GameResponseBase> callBack)
    {
        return Post("AfterBattleSecurity2", callBack, "content", content);
    }

    #endregion

    #region role, heroes, buildings

    public IEnumerator CreateRole(string name, int sex, int headId, Action<RoleRes> callBack)
    {
        // The reply is a RoleRes, so Send also takes its session token and uid.
        return Post("CreateRole", callBack, "name", name, "sex", sex, "head_id", headId);
    }

    public IEnumerator CardChangeName(Action<ChangNameRes> callBack, string index, string name)
    {
        return Post("CardChangeName", callBack, "index", index, "name", name);
    }

    public IEnumerator HeroEvolve(Action<SerData.HeroRes> callBack, string generalId)
    {
        return Post("HeroEvolve", callBack, "general_id", generalId);
    }

    public IEnumerator HeroHecheng(Action<SerData.HeroRes> callBack, string generalId)
    {
        return Post("HeroHecheng", callBack, "general_id", generalId);
    }

    public IEnumerator HeroStarUpgrade(Action<SerData.HeroRes> callBack, string generalId)
    {
        return Post("HeroStarUpgrade", callBack, "general_id", generalId);
    }

    public IEnumerator HeroSkillUpgrade(Action<SkillUpRes> callBack, string generalId, string skillId)
    {
        return Post("HeroSkillUpgrade", callBack, "general_id", generalId, "skill_id", skillId);
    }

    public IEnumerator HeroWeaponUpgrade(Action<SerData.HeroRes> callBack, string generalId, string bIndexes, string counts, int oneKey)
    {
        // bIndexes and counts are passed through as the caller built them.
        return Post("HeroWeaponUpgrade", callBack, "general_id", generalId, "b_index", bIndexes, "count", counts, "one_key", oneKey);
    }

    public IEnumerator HeroWearEquipment(Action<SerData.HeroRes> callBack, int pos, string generalId)
    {
        return Post("HeroWearEquipment", callBack, "pos", pos, "general_id", generalId);
    }

    public IEnumerator WearGeneralWeaponOneKey(Action<SerData.HeroRes> callBack, string index, string generalId)
    {
        return Post("WearGeneralWeaponOneKey", callBack, "index", index, "general_id", generalId);
    }

    public IEnumerator InitWeapon(Action<InitWeaponRes> callBack, string generalId)
    {
        return Post("InitWeapon", callBack, "general_id", generalId);
    }

    public IEnumerator BlackHeroRecuitRequire(int id, Action<GameResponseBase> callBack)
    {
        return Post("BlackHeroRecuitRequire", callBack, "id", id);
    }

    public IEnumerator BlackHeroUnlockRequire(int id, Action<SerData.HeroRes> callBack)
    {
        return Post("BlackHeroUnlockRequire", callBack, "id", id);
    }

    public IEnumerator BlackHeroUpgradeRequire(int id, Action<GameResponseBase> callBack)
    {
        return Post("BlackHeroUpgradeRequire", callBack, "id", id);
    }

    public IEnumerator BuildUpgradeRequire(int buildType, Action<BuildUpgradeRes> callBack)
    {
        return Post("BuildUpgradeRequire", callBack, "build_type", buildType);
    }

    public IEnumerator GetBuildInfoRequire(int buildType, Action<BuildingRes> callBack)
    {
        return Post("GetBuildInfoRequire", callBack, "build_type", buildType);
    }

    public IEnumerator BuyHero(string roleId, Action<SerData.BuyHero> callBack)
    {
        return Post("BuyHero", callBack, "id", roleId);
    }

    public IEnumerator Lottery(Action<LotteryRes> callBack, int type)
    {
        return Post("Lottery", callBack, "type", type);
    }

    public IEnumerator UseUnit(object id, int count, Action<GameResponseBase> callBack)
    {
        return Post("UseUnit", callBack, "id", id, "count", count);
    }

    public IEnumerator GetYuanInfo(Action<YuanInfoRes> callBack)
    {
        return Post("GetYuanInfo", callBack);
    }

    public IEnumerator JieYuan(Action<YuanFlushRes> callBack, int heroId, byte type)
    {
        // type is a byte and is sent as its number.
        return Post("JieYuan", callBack, "general_id", heroId, "type", type);
    }

    public IEnumerator RefreshYuanInfo(Action<YuanFlushRes> callBack, int heroId, byte type)
    {
        return Post("RefreshYuanInfo", callBack, "general_id", heroId, "type", type);
    }

    public IEnumerator DelYuan(Action<GameResponseBase> callBack, int heroId)
    {
        return Post("DelYuan", callBack, "general_id", heroId);
    }

    public IEnumerator GetEquipmentGemRequire(int generalId, Action<GemEquipmentResponse> callBack)
    {
        return Post("GetEquipmentGemRequire", callBack, "general_id", generalId);
    }

    public IEnumerator GetEqptWarcraftRequire(string ids, Action<GetEqptWarcraftResponse> callBack)
    {
        return Post("GetEqptWarcraftRequire", callBack, "ids", ids);
    }

    public IEnumerator GetUpgradeWarcraftRequire(object id, int isEquipment, string ids, Action<UpgradeWarcraftResponse> callBack)
    {
        return Post("GetUpgradeWarcraftRequire", callBack, "id", id, "is_eqpt", isEquipment, "ids", ids);
    }

    #endregion

    #region wings

    public IEnumerator ComposeWing(Action<WingComposeRes> callBack, int id, int wearing = 0)
    {
        // wearing defaults to 0 and is sent as general_id.
        return Post("ComposeWing", callBack, "id", id, "general_id", wearing);
    }

    public IEnumerator CreateWing(Action<WingComposeRes> callBack, object id)
    {
        return Post("CreateWing", callBack, "id", id);
    }

    public IEnumerator EqptWing(Action<WingRes> callBack, int generalId, object index)
    {
        return Post("EqptWing", callBack, "general_id", generalId, "index", index);
    }

    public IEnumerator EqptWingOff(Action<WingRes> callBack, int generalId)
    {
        return Post("EqptWingOff", callBack, "general_id", generalId);
    }

    public IEnumerator ResolveWing(Action<WingResolveRes> callBack, object index)
    {
        return Post("ResolveWing", callBack, "index", index);
    }

    #endregion

    #region maps and battles

    public IEnumerator GetMapStarInfo(int mapId, Action<MapStarInfoRes> callBack)
    {
        return Post("GetMapStarInfo", callBack, "map_id", mapId);
    }

    public IEnumerator AcquiredMapStarRwd(int mapId, int step, Action<MapStarRes> callBack)
    {
        return Post("AcquiredMapStarRwd", callBack, "map_id", mapId, "step", step);
    }

    public IEnumerator GetAttackInfo(string id, Action<BattleLevelData> callBack)
    {
        return Post("GetAttackInfo", callBack, "id", id);
    }

    public IEnumerator SweepBattlePost(int cid, int level, BattleConsume consume, Action<SerData.BattleRewardRes> callBack)
    {
        // AcessTipsPanel sends level as the difficulty digit taken from the stage id, and cid as
        // that id with the digit set to 1.
        return Post("SweepBattlePost", callBack, "cid", cid, "level", level, "consume", consume);
    }

    public IEnumerator SweepBattleTen(Action<SweepBattleTenRes> callBack, int cid, int level, BattleConsume consume, int bIndex, int count)
    {
        // Takes the same fields as SweepBattlePost plus a bag index and a count.
        return Post("SweepBattleTen", callBack, "cid", cid, "level", level, "consume", consume, "b_index", bIndex, "count", count);
    }

    public IEnumerator PvPSearchRequire(Action<SerData.PvPSearchRes> callBack)
    {
        return Post("PvPSearchRequire", callBack);
    }

    public IEnumerator GetRoleBattleDataRequire(string uid, Action<SerData.PvPSearchRes> callBack)
    {
        return Post("GetRoleBattleDataRequire", callBack, "uid", uid);
    }

    public IEnumerator StartSpecialBattleRequire(string id, Action<SpecialStartRes> callBack)
    {
        return Post("StartSpecialBattleRequire", callBack, "id", id);
    }

    public IEnumerator GetLogRevenge(Action<PvPHateRes> callBack)
    {
        return Post("GetLogRevenge", callBack);
    }

    #endregion

    #region burning

    public IEnumerator GetBurningInfo(Action<BurningInfo> callBack)
    {
        return Post("GetBurningInfo", callBack);
    }

    public IEnumerator GetBurningBattleInfo(Action<SerData.BurningBattleInfo> callBack)
    {
        return Post("GetBurningBattleInfo", callBack);
    }

    public IEnumerator ResetBurning(Action<GameResponseBase> callBack)
    {
        return Post("ResetBurning", callBack);
    }

    public IEnumerator FetchReward(int index, Action<BurningPriceData> callBack)
    {
        return Post("FetchReward", callBack, "index", index);
    }

    public IEnumerator GetStageList(Action<BurningShowTag> callBack)
    {
        return Post("GetStageList", callBack);
    }

    public IEnumerator GetBuyBurning(Action<BurningShowTag> callBack)
    {
        return Post("GetBuyBurning", callBack);
    }

    public IEnumerator GetBurningShop(Action<BurningShowTag> callBack, int shopId)
    {
        return Post("GetBurningShop", callBack, "shop_id", shopId);
    }

    #endregion

    #region arena

    public IEnumerator AthleticInit(Action<Jjc> callBack)
    {
        return Post("AthleticInit", callBack);
    }

    public IEnumerator FightList(Action<Jjc> callBack)
    {
        return Post("FightList", callBack);
    }

    public IEnumerator Fight(string form, Action<Jjc> callBack)
    {
        return Post("Fight", callBack, "form", form);
    }

    public IEnumerator BuyFightTimes(int count, Action<Jjc> callBack)
    {
        return Post("BuyFightTimes", callBack, "count", count);
    }

    public IEnumerator ClearCool(Action<Jjc> callBack)
    {
        return Post("ClearCool", callBack);
    }

    public IEnumerator RefreshRival(Action<JjcRes> callBack, string type)
    {
        return Post("RefreshRival", callBack, "type", type);
    }

    public IEnumerator RivalInfo(string uid, object rank, string form, Action<JjcView> callBack)
    {
        return Post("RivalInfo", callBack, "uid", uid, "rank", rank, "form", form);
    }

    public IEnumerator ViewRankGeneral(string uid, Action<JjcView> callBack)
    {
        return Post("ViewRankGeneral", callBack, "uid", uid);
    }

    public IEnumerator AthleticAttack(object rank, string uid, string form, Action<ArenaAttckData> callBack)
    {
        return Post("AthleticAttack", callBack, "rank", rank, "uid", uid, "form", form);
    }

    public IEnumerator FightLog(string key, string uid, Action<FightLog> callBack)
    {
        return Post("FightLog", callBack, "key", key, "uid", uid);
    }

    public IEnumerator AthleticShop(Action<Shop> callBack)
    {
        return Post("AthleticShop", callBack);
    }

    public IEnumerator AthleticShopRes(Action<Shop> callBack)
    {
        return Post("AthleticShopRes", callBack);
    }

    public IEnumerator AthleticShopBuy(Action<Shop> callBack, string shopId, string tagId)
    {
        return Post("AthleticShopBuy", callBack, "shop_id", shopId, "tag_id", tagId);
    }

    public IEnumerator AthleticRank2(Action<PvpPm2> callBack, int page)
    {
        return Post("AthleticRank2", callBack, "page", page);
    }

    public IEnumerator RankGeneral(Action<PvpInfo> callBack, object uid)
    {
        return Post("RankGeneral", callBack, "uid", uid);
    }

    #endregion

    #region precious (treasure) and legion

    public IEnumerator Enter(Action<PreciousRes> callBack)
    {
        return Post("Enter", callBack);
    }

    public IEnumerator AllPreciousRefresh(Action<PreciousRes> callBack)
    {
        return Post("AllPreciousRefresh", callBack);
    }

    public IEnumerator PreciousRefresh(Action<PreciousBuilding> callBack, string id)
    {
        return Post("PreciousRefresh", callBack, "id", id);
    }

    public IEnumerator ResourceInfo(Action<PreciousBuilding> callBack, string id)
    {
        return Post("ResourceInfo", callBack, "id", id);
    }

    public IEnumerator Grab(Action<InFight> callBack, int id)
    {
        return Post("Grab", callBack, "id", id);
    }

    /// <summary>
    /// Shares its name with the arena ClearCool and is chosen by the callback's type; this one
    /// posts PreciousClearCool.
    /// </summary>
    public IEnumerator ClearCool(Action<FightInformation> callBack)
    {
        return Post("PreciousClearCool", callBack);
    }

    public IEnumerator GetIncome(Action<GetIncome> callBack)
    {
        return Post("GetIncome", callBack);
    }

    public IEnumerator Income(Action<GetIncome> callBack)
    {
        return Post("Income", callBack);
    }

    public IEnumerator Log(Action<Log> callBack)
    {
        return Post("Log", callBack);
    }

    public IEnumerator GetLBInfo(Action<LegionInterFace> callBack)
    {
        return Post("GetLBInfo", callBack);
    }

    public IEnumerator ApplyLB(Action<GameResponseBase> callBack)
    {
        return Post("ApplyLB", callBack);
    }

    public IEnumerator GetLBLog(Action<FightInformation> callBack)
    {
        return Post("GetLBLog", callBack);
    }

    public IEnumerator GetLBRanking(Action<LBRankingRes> callBack)
    {
        return Post("GetLBRanking", callBack);
    }

    public IEnumerator GetFightLog(object index, Action<LegionFightLog> callBack)
    {
        return Post("GetFightLog", callBack, "index", index);
    }

    public IEnumerator ResetLBCooldown(Action<GameResponseBase> callBack)
    {
        return Post("ResetLBCooldown", callBack);
    }

    public IEnumerator GetBattleTargetinfo(string key, Action<BattleTarGetInfo> callBack)
    {
        return Post("GetBattleTargetinfo", callBack, "key", key);
    }

    public IEnumerator Cateran(Action<LotteryRes> callBack)
    {
        return Post("Cateran", callBack);
    }

    public IEnumerator GetLeagueInfo(Action<LeagueInfoRes> callBack)
    {
        // LeaguePanel runs this from OnWaitStart.
        return Post("GetLeagueInfo", callBack);
    }

    public IEnumerator GetLeagueRanking(Action<RankingLeagueRes> callBack, int page)
    {
        return Post("GetLeagueRanking", callBack, "page", page);
    }

    #endregion

    #region pieces

    public IEnumerator PieceNum(Action<SerData.Pieceres> callBack)
    {
        return Post("PieceNum", callBack);
    }

    public IEnumerator PieceInfo(Action<SerData.Pieceres> callBack, int type)
    {
        return Post("PieceInfo", callBack, "type", type);
    }

    public IEnumerator PieceResInfo(Action<SerData.Pieceres> callBack, int type)
    {
        return Post("PieceResInfo", callBack, "type", type);
    }

    public IEnumerator PicePrizePool(int type, Action<SerData.PicePool> callBack)
    {
        return Post("PicePrizePool", callBack, "type", type);
    }

    #endregion

    #region friends, mail, employ

    public IEnumerator GetFriendList(Action<FriendRes> callBack)
    {
        return Post("GetFriendList", callBack);
    }

    public IEnumerator GetSendEnergyList(Action<FriendRes> callBack)
    {
        return Post("GetSendEnergyList", callBack);
    }

    public IEnumerator GetFriendMsg(string uids, Action<FriendMsg> callBack)
    {
        return Post("GetFriendMsg", callBack, "uids", uids);
    }

    public IEnumerator GetRandFriend(Action<RandFriendRes> callBack)
    {
        return Post("GetRandFriend", callBack);
    }

    public IEnumerator GetSearchFriendInfo(string name, Action<FriendSearchRes> callBack)
    {
        return Post("GetSearchFriendInfo", callBack, "name", name);
    }

    public IEnumerator AddFriend(string uid, Action<GameResponseBase> callBack)
    {
        return Post("AddFriend", callBack, "uid", uid);
    }

    public IEnumerator DeleteFriend(object uid, Action<GameResponseBase> callBack)
    {
        return Post("DeleteFriend", callBack, "uid", uid);
    }

    public IEnumerator GetEnergyList(Action<EnergyList> callBack)
    {
        return Post("GetEnergyList", callBack);
    }

    public IEnumerator GetEnergy(string uid, Action<GetEnergy> callBack)
    {
        return Post("GetEnergy", callBack, "uid", uid);
    }

    public IEnumerator GetReadMail(Action<GameResponseBase> callBack, string id)
    {
        return Post("GetReadMail", callBack, "id", id);
    }

    public IEnumerator CollectAllWp(Action<CollectWpRes> callBack, string id)
    {
        return Post("CollectAllWp", callBack, "id", id);
    }

    public IEnumerator DeleteMails(Action<GameResponseBase> callBack, string ids)
    {
        return Post("DeleteMails", callBack, "ids", ids);
    }

    public IEnumerator GetRegisterEmploy(Action<EmployRes> callBack)
    {
        return Post("GetRegisterEmploy", callBack);
    }

    public IEnumerator RegisterEmploy(Action<GameResponseBase> callBack, string generalId)
    {
        return Post("RegisterEmploy", callBack, "general_id", generalId);
    }

    public IEnumerator UnRegisterEmploy(Action<GameResponseBase> callBack, string generalId)
    {
        return Post("UnRegisterEmploy", callBack, "general_id", generalId);
    }

    public IEnumerator AcquireCommission(Action<GameResponseBase> callBack, string generalId)
    {
        return Post("AcquireCommission", callBack, "general_id", generalId);
    }

    public IEnumerator SendNotice(string msg, Action<GameResponseBase> callBack)
    {
        return Post("SendNotice", callBack, "msg", msg);
    }

    public IEnumerator GetNotice(Action<NoticeRes> callBack)
    {
        return Post("GetNotice", callBack);
    }

    #endregion

    #region shops, vip, rewards, tasks, ranking

    public IEnumerator GetShopTag(Action<ShopTagsRes> callBack)
    {
        return Post("GetShopTag", callBack);
    }

    public IEnumerator GetShopEquipList(Action<ShopEquipRes> callBack, int tagId)
    {
        // ExchangeShopPanel calls this with its TagId.
        return Post("GetShopEquipList", callBack, "tag_id", tagId);
    }

    public IEnumerator GetbuyShopItem(Action<BuyShopRes> callBack, object shopId, object tagId, int count)
    {
        // shopId and tagId are objects, so string ids pass unchanged; ExchangeShopPanel buys with
        // a count of 1.
        return Post("GetbuyShopItem", callBack, "shop_id", shopId, "tag_id", tagId, "count", count);
    }

    public IEnumerator ComposeEquipment(Action<EquipCompoundRes> callBack, string id)
    {
        return Post("ComposeEquipment", callBack, "id", id);
    }

    public IEnumerator GetChargeInfo(Action<VipRes> callBack)
    {
        return Post("GetChargeInfo", callBack);
    }

    public IEnumerator GetVipFetchedInfo(Action<FetchedInfo> callBack)
    {
        return Post("GetVipFetchedInfo", callBack);
    }

    public IEnumerator FetchVipLevelReward(Action<FetchVipLevelReward> callBack, object vipLevel)
    {
        return Post("FetchVipLevelReward", callBack, "vip_level", vipLevel);
    }

    public IEnumerator IsCanBuy(Action<IsCanBuy> callBack, object shopId)
    {
        return Post("IsCanBuy", callBack, "shop_id", shopId);
    }

    public IEnumerator GetUpLvReward(Action<UpLvRewardRes> callBack, int type, int bussinessId)
    {
        return Post("GetUpLvReward", callBack, "type", type, "bussiness_id", bussinessId);
    }

    public IEnumerator GetAllActivityInfo(Action<AllActivityInfoRes> callBack)
    {
        return Post("GetAllActivityInfo", callBack);
    }

    public IEnumerator GetConfigBussinessData(string type, Action<ConfigBussinessDataRes> callBack)
    {
        return Post("GetConfigBussinessData", callBack, "type", type);
    }

    public IEnumerator GetBussinessInfo(Action<BussinessInfoRes> callBack)
    {
        return Post("GetBussinessInfo", callBack);
    }

    public IEnumerator GetBussinessReward(string bussinessId, int type, Action<GetBussinessRewardRes> callBack)
    {
        return Post("GetBussinessReward", callBack, "bussiness_id", bussinessId, "type", type);
    }

    public IEnumerator GetBussinessEnergy(int type, Action<BusinessEnergyRes> callBack)
    {
        return Post("GetBussinessEnergy", callBack, "type", type);
    }

    public IEnumerator ReplenishReceiveEnergy(int type, Action<BulingEnergyRes> callBack)
    {
        return Post("ReplenishReceiveEnergy", callBack, "type", type);
    }

    public IEnumerator GetConfigillusionFood(int type, int count, Action<IllusionFood> callBack)
    {
        return Post("GetConfigillusionFood", callBack, "type", type, "count", count);
    }

    public IEnumerator GetDaliyReward(Action<Operator28Res> callBack)
    {
        return Post("GetDaliyReward", callBack);
    }

    public IEnumerator GetActive24RankList(int page, Action<CostRankListRes> callBack)
    {
        return Post("GetActive24RankList", callBack, "page", page);
    }

    public IEnumerator GetCdkey(Action<CdkExchangeRes> callBack, string cdkey, string text)
    {
        return Post("GetCdkey", callBack, "cdkey", cdkey, "text", text);
    }

    public IEnumerator GetDaySignInfo(Action<DaySignInfoRes> callBack)
    {
        return Post("GetDaySignInfo", callBack);
    }

    public IEnumerator GetDaySignMonthInfo(Action<DaySignAllRewardsRes> callBack)
    {
        return Post("GetDaySignMonthInfo", callBack);
    }

    public IEnumerator DaySign(Action<DaySignRes> callBack)
    {
        return Post("DaySign", callBack);
    }

    public IEnumerator ReplenishSign(Action<DaySignRes> callBack)
    {
        return Post("ReplenishSign", callBack);
    }

    public IEnumerator GetAddCheckin(Action<AddCheckinRes> callBack)
    {
        return Post("GetAddCheckin", callBack);
    }

    public IEnumerator GetRecivedTasks(Action<RecivedTasksRes> callBack)
    {
        return Post("GetRecivedTasks", callBack);
    }

    public IEnumerator ReciveTask(object taskId, Action<TaskReciveRes> callBack)
    {
        return Post("ReciveTask", callBack, "task_id", taskId);
    }

    public IEnumerator SubmitTask(string taskId, Action<TaskSubmitRes> callBack)
    {
        return Post("SubmitTask", callBack, "task_id", taskId);
    }

    public IEnumerator GetRankingList(Action<RankingListRes> callBack)
    {
        return Post("GetRankingList", callBack);
    }

    public IEnumerator GetRankingAwards(Action<RankingAwardsRes> callBack)
    {
        return Post("GetRankingAwards", callBack);
    }

    public IEnumerator GetWorldBossInit(Action<WorldBossInitRes> callBack)
    {
        return Post("GetWorldBossInit", callBack);
    }

    public IEnumerator GetWorldBossInspire(Action<WorldBossInspireRes> callBack)
    {
        return Post("GetWorldBossInspire", callBack);
    }

    #endregion
}
