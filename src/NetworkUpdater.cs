/*
 * Runs the client's connection lifecycle. An HTTP login to LoginServer returns a room address and
 * key. The game socket (NetManager.instance) is then connected and sent a login message, while the
 * team socket (NetManager.instanceTeam) gets its address from an HTTP command and logs in the same
 * way. Every frame the component pumps both sockets and sends any heartbeat that is due, and
 * static handlers registered by command id pass incoming socket messages to the game's singleton
 * models. Most other methods post one numbered command with key/value pairs to the /msg or /accopt
 * path and hand the decoded reply to the caller's callback; login retries are kept in step through
 * curLoginKey, CheckCount and StopAllCoroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;
using UnityNetwork;
using LitJson;

/// <summary>
/// Scene component that holds the network state. The static instance, set in Awake, lets the static
/// message handlers reach fields such as curModel, ServerIP and LoginKey.
/// </summary>
public class NetworkUpdater : MonoBehaviour {
    /// <summary>
    /// Base address for every HTTP path below. LoginURL and HttpMsgURL append their path to it on
    /// each read, so it must be set before the first request.
    /// </summary>
    public static string LoginServer = string.Empty;
    /// <summary>
    /// Room server host. It is replaced by the host part of the address returned from HTTP login or
    /// from a team game start.
    /// </summary>
    public string ServerIP = "192.168.184.132";
    /// <summary>
    /// Room server port, replaced by the number after the colon in that same address.
    /// </summary>
    public int ServerPort = 7000;
    /// <summary>
    /// Room login key as text. It is replaced by the server's Key and then passed to MsgLogin.
    /// </summary>
    public string LoginKey = "110";
    public string PlayerName = string.Empty;
    public string Account = string.Empty;
    public string Password = string.Empty;
    private string curPlayerName;
    /// <summary>
    /// Credentials used by the last HttpReqLogo call, stored after the password step there, so the
    /// password may already be hashed.
    /// </summary>
    public static string LogoAccount = string.Empty;
    public static string LogoPassword = string.Empty;
    public int curModel;
    /// <summary>
    /// Client version. It is sent as the ver field and is part of both request signatures.
    /// </summary>
    public static string VERSION = "2.9.0";
    private string curDev;
    /// <summary>
    /// Token of the login attempt that may still deliver a result. A response whose captured key
    /// differs from this is closed and dropped.
    /// </summary>
    private int curLoginKey;
    /// <summary>
    /// Remaining automatic login retries. It is reset to 3 by each new RequestLogin and by any HTTP
    /// OK login response.
    /// </summary>
    private int CheckCount = 3;
    /// <summary>
    /// Full query URL of the last login request. OnLoginOK reuses it when the room socket fails to
    /// connect.
    /// </summary>
    private string curLoginUrl = string.Empty;
    /// <summary>
    /// Time of the last automatic retry. Starting at -100 means the first gap check passes, because
    /// Time.time minus -100 is at least 100, which is more than 2.
    /// </summary>
    private float lastRequestTime = -100f;
    public static string _HttpLoginSecretKey = string.Empty;
    /// <summary>
    /// Builds the HTTP signing secret on first use and caches it. The bytes of the Resources asset
    /// named key are run one by one through a BitCryto that has just been reset, and the result is
    /// read as UTF-8. If the asset is missing, a fixed string is cached instead. Once a non-empty
    /// value is stored, later reads return it without loading the asset again.
    /// </summary>
    public static string HttpLoginSecretKey {
        get {
            if (_HttpLoginSecretKey == string.Empty) {
                short[] buffer = { 0, 0, 0, 0, 0, 0, 0, 0 };
                BitCryto cryto = new BitCryto( buffer );
                var ta = null as TextAsset;
                if (ta == null) {
                    ta = Resources.Load<TextAsset>( "key" );
                }

                if (ta != null) {
                    var data = ta.bytes;
                    // Reset puts the decoder back to its starting state before the first byte is
                    // decoded.
                    cryto.Reset();
                    int len = data.Length;
                    for (int i = 0; i < len; ++i) {
                        data[i] = cryto.Decode( data[i] );
                    }

                    _HttpLoginSecretKey = System.Text.Encoding.UTF8.GetString( data );
                }
                else {
                    _HttpLoginSecretKey = "YOUR_HTTP_LOGIN_SECRET_KEY";
                }
            }

            return _HttpLoginSecretKey;
        }
    }

    /// <summary>
    /// Set in Awake. Static handlers such as OnRetStartGame, ErrCodeTips and OnLostConnect
    /// dereference it, so they need this component to exist.
    /// </summary>
    public static NetworkUpdater instance {
        get;
        private set;
    }

    /// <summary>
    /// Endpoint for the room-login GET built in RequestLogin.
    /// </summary>
    public static string LoginURL {
        get {
            return LoginServer + "/login";
        }
    }

    /// <summary>
    /// Endpoint for the numbered HTTP commands sent through NetManager.instance.httpRequest.
    /// </summary>
    public static string HttpMsgURL {
        get {
            return LoginServer + "/msg";
        }
    }

    /// <summary>
    /// Runs before Start, so instance is ready by the time handlers registered in Start begin to
    /// fire.
    /// </summary>
    private void Awake() {
        instance = this;
    }

    /// <summary>
    /// Registers the game-socket handlers and then the team-socket handlers. Both sets must be in
    /// place before either socket receives data.
    /// </summary>
    private void Start() {
        NetManagerInit();
        NetManagerTeamInit();
    }

    /// <summary>
    /// Closes both sockets when the application quits, so neither connection stays open.
    /// </summary>
    private void OnApplicationQuit() {
        NetManager.instance.Disconnect(true);
        NetManager.instanceTeam.Disconnect(true);
    }

    /// <summary>
    /// Account login over HTTP command 1. It drops the game socket, cancels pending coroutines such
    /// as login retries, resolves and hashes the credentials, and posts the signed request. The
    /// reply goes to callBack.
    /// </summary>
    public void HttpReqLogo(Action<usercmd.RetLoginMsg,usercmd.RetErrorMsg> callBack, string account = null, string password = null, int newaccount = 0)
    {
        NetManager.instance.Disconnect(true);
        this.StopAllCoroutines();

        // If either argument is missing, both are replaced. The saved credentials are used only
        // when a saved account exists and the saved account list is non-empty; otherwise both
        // become empty strings.
        if (account == null || password == null)
        {
            if (LocalDataManager.PlayerAccount.Length > 0 && LocalDataManager.GetAccountList().Length > 0)
            {
                account = LocalDataManager.PlayerAccount;
                password = LocalDataManager.PlayerPassword;
            }
            else {
                account = string.Empty;
                password = string.Empty;
            }
        }

        // A 32-character password is treated as an MD5 hex digest and sent unchanged. Any other
        // non-empty password is hashed, so a 7-character one becomes a 32-character digest. An
        // empty password stays empty.
        if (password.Length != 32 && password.Length > 0) {
            password = SecretInfo.ToMd5( password );
        }

        // The int 1 joined to a string gives the text 1 followed by the account. The signed text
        // is therefore 1, then account, VERSION, device id, escaped platform string and secret,
        // and these parts match the a, ver, dev and device fields sent below.
        string sign = SecretInfo.ToMd5( 1 + account + VERSION + GetDeviceInfo() + Uri.EscapeDataString( platform.platformString ) + HttpLoginSecretKey );
        var clientid = string.Empty;

        // Stored before sending so other code can read which credentials this login used.
        LogoAccount = account;
        LogoPassword = password;
        // The arguments after the callback are key/value pairs. The r field carries newaccount,
        // and clientid is sent empty.
        NetManager.instance.httpRequest(HttpMsgURL, 1, callBack,
            'a', account, 'p', password, "ver", VERSION, "dev", GetDeviceInfo(), "device", Uri.EscapeDataString( platform.platformString ), "r", newaccount, "sign", sign, "clientid", clientid);
    }

    /// <summary>
    /// Public entry point for room login; it passes everything through to RequestLogin.
    /// </summary>
    public void login(string playername, int model = 0, ulong oid = 0, int tickets = 0, bool showLoading = false)
    {
        this.RequestLogin(playername, model, oid, tickets, showLoading);
    }

    /// <summary>
    /// Builds the room-login GET URL from the saved account, the player name and the mode, signs
    /// it, and starts the retrying HTTP request. The text reply goes to OnLoginOK.
    /// </summary>
    private void RequestLogin(string playername, int model, ulong oid, int tickets = 0, bool showLoading = false)
    {
        if (showLoading)
        {
            Singleton<LoadingMgr>.Instance.ShowLoadingContent("正在登录服务器");
        }
        this.curPlayerName = playername;
        // A fresh attempt gets the full retry budget, however the previous attempt ended.
        CheckCount = 3;
        Debuger.LogWarning(":::::::::PlayerName:::::::::" + curPlayerName);
        this.curModel = model;
        // The device id is cached in curDev so the dev field and the signature below use the same
        // value.
        this.curDev = GetDeviceInfo();
        Debuger.LogWarning("------------------url------------------" + LoginURL);
        MForm mform = new MForm(LoginURL);
        // Text values are URL-escaped because the form becomes a query string. The ver, model and
        // oid values are added unescaped.
        mform.AddField("a", Uri.EscapeDataString(LocalDataManager.PlayerAccount));
        mform.AddField("p", Uri.EscapeDataString(LocalDataManager.PlayerPassword));
        mform.AddField("u", Uri.EscapeDataString(curPlayerName));
        mform.AddField("ver", NetworkUpdater.VERSION);
        Debuger.LogWarning("dev:" + this.curDev);
        mform.AddField("dev", Uri.EscapeDataString(this.curDev));
        mform.AddField( "device", Uri.EscapeDataString( platform.platformString ) );
        mform.AddField("model", this.curModel);
        mform.AddField("oid", oid.ToString());
        // The ticket count is sent only for the BLITZ mode.
        if (model == BattleType.BLITZ)
        {
            mform.AddField("ticket", tickets);
        }
        // Unlike the signature in HttpReqLogo, this one has no leading 1. It uses the unescaped
        // account together with the escaped platform string.
        string sign = SecretInfo.ToMd5(LocalDataManager.PlayerAccount + NetworkUpdater.VERSION + this.curDev + Uri.EscapeDataString( platform.platformString ) + HttpLoginSecretKey);
        mform.AddField("sign", sign);

        // Stops any retry coroutine from an earlier attempt before the new key is drawn.
        StopAllCoroutines();
        // Random.Range with int bounds excludes the upper bound, so keys run from 0 to 99998.
        // Setting a new value means any response still in flight for an older key is thrown away.
        curLoginKey = UnityEngine.Random.Range(0, 99999);
        HttpRequestLogining(mform.ToUString(), this.OnLoginOK, curLoginKey);
    }

    /// <summary>
    /// Starts one login GET plus a watchdog. The blocking request runs inside the action given to
    /// Loom.RunAsync, and the handling of the result is queued with Loom.QueueOnMainThread, which
    /// is where coroutines and UI are touched.
    /// </summary>
    private void HttpRequestLogining(string url, Action<string> onOk, int key = 0)
    {
        Debuger.LogWarning("[NetworkUpdater.HttpRequestLogining() => " + LoginURL + "]");
        curLoginUrl = url;

        // Watchdog that retries after 2.2 seconds unless a result has already reached the main
        // thread and stopped it.
        StartCoroutine(CheckHttpRequestLogining(url, onOk, 0));
        Action act = () =>
            {
                HttpWebResponse response = NetworkUpdater.CreateGetHttpResponse( url );
                // curLoginKey may have changed while this request was blocked, through a retry or
                // a new login. In that case the response is stale and is only closed.
                if (curLoginKey != key)
                {
                    if (response != null)
                        response.Close();
                    return;
                }
                Action action = () =>
                    {
                        // A result has arrived, so the pending watchdog is cancelled. This also
                        // stops every other coroutine running on this component.
                        StopAllCoroutines();
                        // Only a 200 reply is read. Any other status, or null when nothing
                        // answered, shows a message and closes the loading screen; no retry is
                        // started from here.
                        if (response != null && response.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            // A successful reply restores the retry budget.
                            CheckCount = 3;
                            if (onOk != null)
                            {
                                // The whole body is read as UTF-8 and passed as one string to
                                // onOk, which is OnLoginOK for room login.
                                using (Stream stream = response.GetResponseStream())
                                {
                                    using (StreamReader sr = new StreamReader(stream, System.Text.Encoding.UTF8))
                                    {
                                        onOk.Invoke( sr.ReadToEnd() );
                                    }
                                }
                            }
                        }
                        else
                        {
                            Singleton<PopMessageItemMgr>.Instance.ShowMsg( response != null ? "StatusCode：" + response.StatusCode.ToString() : "无法连接登录服务器" );
                            Singleton<LoadingMgr>.Instance.CloseLoading();
                        }
                        // The response is closed in both branches once handling is done.
                        if (response != null)
                        {
                            response.Close();
                            response = null;
                        }

                    };
                Loom.QueueOnMainThread( action );
            };
        Loom.RunAsync( act );
    }

    /// <summary>
    /// Synchronous GET with a new cookie container for each call. A null or empty url throws
    /// ArgumentNullException before any request is made.
    /// </summary>
    public static HttpWebResponse CreateGetHttpResponse(string url )
    {
        if (string.IsNullOrEmpty( url ))
        {
            throw new ArgumentNullException( "url" );
        }
        HttpWebRequest request = WebRequest.Create( url ) as HttpWebRequest;
        request.CookieContainer = new CookieContainer();
        try
        {
            return request.GetResponse() as HttpWebResponse;
        }
        catch (WebException e)
        {
            //错误状态码的回复也交给调用方; 连不上时为 null
            return e.Response as HttpWebResponse;
        }
    }

    /// <summary>
    /// Waits 2.2 seconds, then retries if the budget and the spacing allow. With CheckCount at 3,
    /// the checks see 3, 2 and 1 and retry each time; the fourth sees 0 and stops. So one login
    /// makes at most four requests.
    /// </summary>
    private IEnumerator CheckHttpRequestLogining(string url, Action<string> onOk, int key = 0){
        yield return new WaitForSeconds( 2.2f );
 
        // Post-decrement: the current value is tested and then lowered, so the count drops even
        // when the 2-second gap check fails.
        if (CheckCount-- > 0 && UnityEngine.Time.time - lastRequestTime > 2f) {

            lastRequestTime = UnityEngine.Time.time;
            Debuger.LogWarning( "重连中..." + CheckCount );
            // A new key is drawn before the new request, so the older in-flight response is
            // dropped when it returns.
            curLoginKey = UnityEngine.Random.Range( 0, 99999 );
            HttpRequestLogining( url, onOk, curLoginKey );
        }
    }

    /// <summary>
    /// Parses the JSON login reply. A non-zero Err is shown through ErrCodeTips. Otherwise Address
    /// and Key are stored, the address is split into host and port, and the game socket is
    /// connected. MsgLogin runs on success and a new HTTP login on failure.
    /// </summary>
    private void OnLoginOK(string text)
    {
        if (text != null)
        {
            Debuger.LogWarning("------Http-----");
            JsonData jsonData = JsonMapper.ToObject(text);
            // Err is parsed as an int for the zero test and parsed again as a uint for the message
            // lookup.
            int errCode = int.Parse(jsonData["Err"].ToString());
            if (errCode != 0)
            {
                ErrCodeTips( uint.Parse(jsonData["Err"].ToString()) );

                return;
            }
            // The name requested in RequestLogin becomes the confirmed PlayerName only after a
            // zero Err.
            this.PlayerName = this.curPlayerName;
            this.ServerIP = jsonData["Address"].ToString();
            this.LoginKey = jsonData["Key"].ToString();
            Debuger.Log("LoginKey received");
            // An address without a colon cannot be split into host and port, so it is rejected
            // before parsing.
            if (!this.ServerIP.Contains(":"))
            {
                Singleton<PopMessageItemMgr>.Instance.ShowMsg("房间服务器地址错误");
                Singleton<LoadingMgr>.Instance.CloseLoading();
                return;
            }
            Singleton<LoadingMgr>.Instance.ShowLoadingContent("正在连接房间");
            // The port is read before ServerIP is overwritten with the host. For example, h:7001
            // gives port 7001 and then host h.
            this.ServerPort = int.Parse(this.ServerIP.Split(':')[1]);
            this.ServerIP = this.ServerIP.Split(':')[0];
            Debuger.LogWarning("RoomIP: " + this.ServerIP + ":" + this.ServerPort);
            base.StartCoroutine(CheckConnectedNet(NetManager.instance, this.ServerIP, this.ServerPort, delegate
            {
                this.MsgLogin(this.PlayerName, this.LoginKey, true);
            }, delegate
            {
                // A failed connect repeats the HTTP login with the stored URL under a fresh key,
                // which fetches a new address and key.
                curLoginKey = UnityEngine.Random.Range( 0, 99999 );
                this.HttpRequestLogining( curLoginUrl, this.OnLoginOK, curLoginKey );
            }));
        }
    }

    /// <summary>
    /// Coroutine that reconnects a socket. It disconnects, waits one frame and calls Connect, then
    /// checks isConnected once per frame for about 4 seconds of frame time. When connected it waits
    /// one more frame and runs LoginAC. If Connect returns false or time runs out, it runs FailAC
    /// when one was given.
    /// </summary>
    private IEnumerator CheckConnectedNet(NetManager instance, string ip, int port, Action LoginAC, Action FailAC = null, int times = 5, bool showWaiting = true)
    {
        instance.Disconnect(true);
        yield return new WaitForEndOfFrame();
        if (instance.Connect(ip, port))
        {
            // Time budget in seconds, lowered by Time.deltaTime each frame. At 60 frames per
            // second this is about 240 checks.
            float time = 4f;
            while (time > 0f)
            {
                yield return new WaitForEndOfFrame();
                if (instance.isConnected)
                {
                    // Waits one more frame after the connection is seen before the login message
                    // is sent.
                    yield return new WaitForEndOfFrame();
                    LoginAC.Invoke();
                    yield break;
                }
                time -= Time.deltaTime;
            }
        }
        // Reached when Connect returned false or the 4-second loop ended without a connection.
        if (FailAC != null)
        {
            FailAC.Invoke();
        }
    }

    /// <summary>
    /// Restarts the UDP channel at ip:port with the conv value taken from the login result.
    /// </summary>
    public static void CheckConnectedUDP(NetManager instance, string ip, int port, uint conv)
    {
        instance.DisconnectUDP(true);
        instance.ConnectUDP(ip, port, conv);
    }

    //统一处理只有错误码的回复: 成功执行onOk, 失败提示
    public static Action<usercmd.RetErrorMsg> CheckBack(Action onOk)
    {
        // A null err runs neither onOk nor any message. A non-zero RetCode shows the message for
        // that code. Only RetCode 0 runs onOk.
        return err =>
        {
            if (err == null)
            {
                return;
            }
            if (err.RetCode != 0)
            {
                ErrCodeTips(err.RetCode, err);
                return;
            }
            onOk();
        };
    }

    /// <summary>
    /// Closes the loading screen, then maps a server error code to a user message. Code 0 and
    /// NetManager.HttpFailCode show nothing; because case labels in one switch must differ,
    /// HttpFailCode is none of the numbers listed. Any other unlisted code shows the unknown-error
    /// text with its number, so 20 appears as (20).
    /// </summary>
    public static void ErrCodeTips(uint err, usercmd.RetErrorMsg  msg = null)
    {
        Singleton<LoadingMgr>.Instance.CloseLoading();
		switch (err)
		{
		case 0u:
			break;
		case 1u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("名字非法");
			break;
		case 2u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("版本号错误");
			break;
		case 3u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("未找到房间");
			break;
		case 4u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("数据库错误");
			break;
		case 5u:
			// Code 5 also opens the account login screen so the user can enter other credentials.
			Singleton<AccountLoginMgr>.Instance.ShowAccountLogin();
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("密码错误");
			break;
		case 6u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("参数错误");
			break;
		case 7u:
            Singleton<PopMessageItemMgr>.Instance.ShowMsg("session错误");
			// Code 7 starts a new account login with the saved credentials, because a null account
			// and password make HttpReqLogo read them from LocalDataManager. This needs instance
			// to exist.
			NetworkUpdater.instance.HttpReqLogo(Singleton<PlayerHandle>.Instance.OnRecordIDAndAccountLogo, null, null, 0);
			break;
		case 8u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("解码错误");
			break;
		case 9u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("未知指令");
			break;
		case 10u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("账号名已存在");
			break;
		case 11u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("账号不存在");
			break;
		case 12u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("玩家离线");
			break;
		case 13u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("目标房间已满");
			break;
		case 14u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("玩家不在游戏");
			break;
		case 15u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("关注人数满");
			break;
		case 16u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("不能关注自己");
			break;
		case 17u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("验证失败");
			break;
		case 18u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("操作太快");
			break;
		case 19u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("邮箱已绑定");
			break;
		case 21u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("其它地方登录");
			break;
		case 22u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("金币不足");
			break;
		case 23u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("麦上有人");
			break;
		case 24u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("语音服务器出错");
			break;
        case 25u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("未找到组队服务器");
			break;
		case 26u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("组队模式暂不能加入");
			break;
		case 27u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("已在组队游戏中");
			break;
		case 28u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("队伍已满");
			break;
		case 32u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("未找到目标房间");
			break;
		case 33u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("未找到目标队伍");
			break;
		case 40u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("游戏次数不够");
			break;
		case 41u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("手机号已被绑定");
			break;
		case 42u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("不能找回自己");
			break;
		case 43u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("今天短信次数已用完");
			break;
		case 44u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("错误已超过最大限制");
			break;
		case 53u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("账号被封");
			break;
		case 59u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("已经点赞");
			break;
		case 63u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("留言间隔太短");
			break;
		case 35u:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("验证码错误");
			break;
		case NetManager.HttpFailCode:
			break;
		default:
			Singleton<PopMessageItemMgr>.Instance.ShowMsg("未知错误(" + err + ")");
			break;
		}
	}

	/// <summary>
	/// Runs once per frame: it pumps the game socket, NetSurveyMgr and the team socket in that
	/// order, then sends any heartbeat that is due.
	/// </summary>
	private void Update()
	{
		NetManager.instance.Update();
		NetSurveyMgr.Instance.Update();
		NetManager.instanceTeam.Update();
		this.SendHeartPack();
	}

    /// <summary>
    /// True once OpenTime has passed. OpenTime starts as the time this class's static fields were
    /// first initialised, so the server counts as open until a check reply says otherwise.
    /// </summary>
    public static bool isTeamSeverOpen {
        get {
            return (OpenTime - System.DateTime.Now).TotalSeconds <= 0;
        }
    }

    /// <summary>
    /// Seconds until opening, truncated toward zero. For example, 90.7 seconds left gives 90, and
    /// the value turns negative after opening.
    /// </summary>
    public static int GetSeverOpenTime() {
        return (int)(OpenTime - System.DateTime.Now).TotalSeconds;
    }

    /// <summary>
    /// One-shot callback for the next open-time reply; it is cleared after it runs.
    /// </summary>
    private static Action OnTeamSeverTime = null;
    private static System.DateTime OpenTime = System.DateTime.Now;
    /// <summary>
    /// Time.time value until which IFNeedReLoginTeamRoom is true. It is set on team login.
    /// </summary>
    public static float LeftLastRoomTime = 0f;

    /// <summary>
    /// Requests the team server's open time with HTTP command 42. NeedLoading is set on
    /// NetManager.instance because that object sends every HTTP request.
    /// </summary>
    public void CheckTeamSeverOpenTime( bool needloading = false, Action onok = null) {
        Debuger.Log( "CheckTeamSeverOpenTime" );
        NetManager.instance.NeedLoading = needloading;
        this.ReqCheckTeam( OnCheckTeamSeverOpenTime );
        OnTeamSeverTime = onok;
    }

    /// <summary>
    /// Only a reply that has a body and no error updates OpenTime, to now plus the given seconds;
    /// 120 puts the opening two minutes ahead. The waiting callback then runs once.
    /// </summary>
    public void OnCheckTeamSeverOpenTime(usercmd.ReqCheckTeam time, usercmd.RetErrorMsg msg) {
        if (msg == null && time != null) {
            Debuger.Log( "OnCheckTeamSeverOpenTime" );
            OpenTime = System.DateTime.Now.AddSeconds( time.OpenTime );
            if (OnTeamSeverTime != null) {
                OnTeamSeverTime.Invoke();
                OnTeamSeverTime = null;
            }
        }
    }

    public void ReqCheckTeam(Action<usercmd.ReqCheckTeam, usercmd.RetErrorMsg> callBack)
    {
        NetManager.instance.httpRequest( HttpMsgURL, 42, callBack );
    }

    /// <summary>
    /// The team requests below send on the team socket with the same command ids that
    /// NetManagerTeamInit registers for the replies, for example 14 for create team.
    /// </summary>
    public void ReqCreateTeam() {
        NetManager.instanceTeam.Send( 14, new usercmd.RetCreateTeam() );
    }

    public void ReqTeamInviteList() {
        NetManager.instanceTeam.Send( 5, new usercmd.ReqTeamInviteList() );
    }

    /// <summary>
    /// Sends the new name with command 7. OnRetChangeName reports success only when RetCode is 0.
    /// </summary>
    public void ReqChangeName(string newname) {
        var msg = new usercmd.ReqChangeName();
        msg.Name = newname;
        NetManager.instanceTeam.Send( 7, msg );
    }

    public void ReqDissolveTeam() {
        NetManager.instanceTeam.Send( 8, new usercmd.RetDissolveTeam() );
    }

    public void ReqStartTeamGame() {
        NetManager.instanceTeam.Send( 6, new usercmd.ReqStartGame() );
    }

    public void ReqOnlineFriendList() {
        NetManager.instanceTeam.Send( 2, new usercmd.ReqOnlineFriendList() );
    }

    /// <summary>
    /// Copies the ids into the message's Ids list and sends them with the invite type as command 3.
    /// </summary>
    public void ReqTeamInvite(List<ulong> ids,uint type) {
        var msg = new usercmd.ReqTeamInvite();
        msg.Ids.AddRange( ids.ToArray() );
        msg.InvType = type;
        NetManager.instanceTeam.Send( 3, msg );
    }

    /// <summary>
    /// Sets the team socket's HaertTimeScale, registers a close listener that reconnects, and maps
    /// team command ids to their handlers.
    /// </summary>
    public void NetManagerTeamInit() {
        NetManager.instanceTeam.HaertTimeScale = 3f;
        NetManager.instanceTeam.listenClose( OnLostTeamConnect );
        var netData = NetManager.instanceTeam.getMessageData;
        netData.RegHandle<usercmd.RetTeamLogin>(1, OnLoginTeamSever);
        netData.RegHandle<usercmd.RetSendNotice>(12, OnRetSendNotice);
        netData.RegHandle<usercmd.RetCreateTeam>(14, OnCreateTeam);
        netData.RegHandle<usercmd.RetTeamInviteList>(5, OnRetTeamInviteList);
        netData.RegHandle<usercmd.RetChangeName>(7, OnRetChangeName);
        netData.RegHandle<usercmd.RetDissolveTeam>(8, OnRetDissolveTeam);
        netData.RegHandle<usercmd.RetStartGame>(6, OnRetStartGame);
        netData.RegHandle<usercmd.RetOnlineFriendList>(2, OnRetOnlineFriendList);
        netData.RegHandle<usercmd.RetTeamInvite>(3, OnRetTeamInvite);
        netData.RegHandle<usercmd.RetDoInvite>(4, OnRetDoInvite);
        netData.RegHandle<usercmd.RetPushMsgCmd>(13, OnRetPushMsgCmd);
    }

    /// <summary>
    /// Only MsgType 3 is handled, as a follow notice. Other push types are ignored.
    /// </summary>
    public static void OnRetPushMsgCmd(usercmd.RetPushMsgCmd push) {
        //关注提示
        if (push != null && push.MsgType == 3) {
            OnFollowNotice( push.FUser );
        }
    }

    /// <summary>
    /// The follow tip is not shown while the game is in the Battle stage.
    /// </summary>
    public static void OnFollowNotice(usercmd.RetPushMsgCmd.FollowUser user) {
        if (Singleton<GameStageMachine>.Instance.CheckStage( GameStageMachine.StageType.Battle )) {
            return;
        }
        Singleton<AddFollowTipsMgr>.Instance.ShowAddFollow();
    }

    /// <summary>
    /// The invite handlers pass messages straight to TeamDataModel, which owns the team state.
    /// </summary>
    public static void OnRetDoInvite(usercmd.RetDoInvite msg) {
        Debuger.Log( "OnRetDoInvite:" + msg.RetCode );
        Singleton<TeamDataModel>.Instance.OnRetDoInvite( msg );
    }

    public static void OnRetTeamInvite(usercmd.RetTeamInvite inv) {
        Debuger.Log( "OnRetTeamInvite" );
        Singleton<TeamDataModel>.Instance.OnReciveTeamInvite( inv );
    }

    public static void OnRetOnlineFriendList(usercmd.RetOnlineFriendList list) {
        Debuger.Log( "OnRetOnlineFriendList" );
        Singleton<TeamDataModel>.Instance.OnOnlineFriendListBack( list.Players );
    }

    /// <summary>
    /// Moves the client into a team room. The message is ignored if curModel is already TEAM, so a
    /// repeated start message does not reconnect. Otherwise the host:port address is split, the
    /// room key is stored, pending coroutines are cancelled, and the game socket is connected and
    /// logged in with the saved player name.
    /// </summary>
    public static void OnRetStartGame(usercmd.RetStartGame msg) {
        if (instance.curModel == BattleType.TEAM ) {
            return;
        }

        Singleton<LoadingMgr>.Instance.ShowLoadingContent( "正在连接房间" );
        instance.curModel = BattleType.TEAM;
        Debuger.Log( "TeamRoomIP: " + msg.Address );
        var temp = msg.Address.Split( new char[] { ':' } );
        instance.ServerIP = temp[0];
        instance.ServerPort = int.Parse( temp[1] );
        instance.LoginKey = msg.Key;
        instance.StopAllCoroutines();
        // No failure action is passed here, so a connect that never succeeds leads to nothing
        // further.
        instance.StartCoroutine( instance.CheckConnectedNet( NetManager.instance, temp[0], int.Parse( temp[1] ), () => {
            instance.MsgLogin( LocalDataManager.PlayerName, msg.Key, true );
        } ) );
    }

    public static void OnRetDissolveTeam(usercmd.RetDissolveTeam team) {
        Singleton<TeamDataModel>.Instance.OnRetDissolveTeam( team );
    }

    public static void OnRetChangeName(usercmd.RetChangeName cn) {
        if (cn.RetCode == 0) {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg( "改名成功" );
        }
    }

    public static void OnRetTeamInviteList(usercmd.RetTeamInviteList list) {
        if (list == null)
            return;

        Singleton<TeamDataModel>.Instance.OnTeamInviteListChange( list );
    }

    public static void OnCreateTeam(usercmd.RetCreateTeam info) {
        Singleton<TeamDataModel>.Instance.CreateTeamBack();
    }

    /// <summary>
    /// Called when the team socket closes; it starts the HTTP address lookup and reconnect right
    /// away.
    /// </summary>
    public static void OnLostTeamConnect() {
        instance.ConnectTeamSever();
    }

    public static void OnRetSendNotice(usercmd.RetSendNotice notice) {
        if (notice != null) {
            NoticMsgScrollMgr.instance.Open( notice );
        }
    }

    /// <summary>
    /// Team connect or reconnect. It drops the team socket, turns off loading for the HTTP call,
    /// asks command 39 for the team server address and key, and continues in OnConnectTeamSever.
    /// </summary>
    public void ConnectTeamSever() {
        NetManager.instanceTeam.Disconnect( true );
        NetManager.instance.NeedLoading = false;
        HttpRetTeamAddr( OnConnectTeamSever );
    }

    /// <summary>
    /// True while Time.time has not passed LeftLastRoomTime. A team login at t=50 with RemTime 30
    /// gives true until t=80.
    /// </summary>
    public static bool IFNeedReLoginTeamRoom
    {
        get {
            return Time.time - LeftLastRoomTime <= 0f;
        }
    }
    public static void OnLoginTeamSever(usercmd.RetTeamLogin ok) {
        Debuger.Log( "登录Team成功" );
        // Marks the team socket as logged in. SendHeartPack sends team heartbeats only while
        // isConnectedLoginOK holds on this socket.
        NetManager.instanceTeam.LoginOk = true;
        LeftLastRoomTime = Time.time + ok.RemTime;
    }

    /// <summary>
    /// On a valid reply, splits the host:port address and connects the team socket, then logs in
    /// with the returned key. No failure action is given and no waiting display is shown.
    /// StopAllCoroutines here also cancels any game-socket coroutine still running on this
    /// component.
    /// </summary>
    public void OnConnectTeamSever(usercmd.RetTeamAddr data, usercmd.RetErrorMsg msg) {
        if (msg == null && data != null) {
            Debuger.Log( "TeamSever: " + data.Address );
            var temp = data.Address.Split( new char[] { ':' } );
            this.StopAllCoroutines();
            StartCoroutine( CheckConnectedNet( NetManager.instanceTeam, temp[0], int.Parse( temp[1] ), () => {
                this.LoginTeamSever( LocalDataManager.PlayerName, data.Key );
            } ,null, 5, false) );
        }
    }

    /// <summary>
    /// Sends command 1 on the team socket. The RetTeamLogin reply is handled by OnLoginTeamSever.
    /// </summary>
    public void LoginTeamSever(string playername,string key) {
        Debuger.Log( "LoginTeamSever" );
        var msg = new usercmd.ReqTeamLogin();
        msg.Name = playername;
        msg.Key = key;
        NetManager.instanceTeam.Send( 1, msg );
    }

    public void HttpRetTeamAddr(Action<usercmd.RetTeamAddr, usercmd.RetErrorMsg> callBack) {
        NetManager.instance.httpRequest( HttpMsgURL, 39,  callBack );
    }

    /// <summary>
    /// Registers the close handler, resets the socket, and registers RetErrorMsg's type with
    /// NetManager for HTTP error replies, the same type every callback's error argument uses. It
    /// then maps each game command id to its handler; for example, MsgPlayerMove arrives as 7 and
    /// goes to OnPlayerMove.
    /// </summary>
    public void NetManagerInit()
	{
		NetManager.instance.listenClose(OnLostConnect);
		NetManager.instance.Disconnect(true);
        NetManager.instance.RegHttpErrorType(new usercmd.RetErrorMsg().GetType());
		MessageData netData = NetManager.instance.getMessageData;
		netData.RegHandle<usercmd.MsgLoginResult>(1, OnMsgLoginResult);
		netData.RegHandle<usercmd.RetErrorMsg>(25, OnErrorMsg);
		netData.RegHandle<usercmd.MsgAddPlayer>(3, OnMsgAddPlayer);
		netData.RegHandle<usercmd.MsgRemovePlayer>(4, OnMsgRemovePlayer);
		netData.RegHandle<usercmd.MsgEndRoom>(11, OnEndRoom);
		netData.RegHandle<usercmd.MsgBombAdd>(13, OnMsgBombAdd);
		netData.RegHandle<usercmd.MsgKillCellObj>(16, OnMsgKillObj);
		netData.RegHandle<usercmd.MsgBombExp>(15, OnMsgBombExp);
		netData.RegHandle<usercmd.MsgDeath>(10, OnMsgDeath);
        netData.RegHandle<usercmd.DeathBox>( 23, OnMsgHeroDeath );
		netData.RegHandle<usercmd.MsgAddSceneItem>(17, OnMsgAddSceneItem);
		netData.RegHandle<usercmd.MsgRemoveSceneItem>(18, OnMsgRemoveSceneItem);
		netData.RegHandle<usercmd.MsgRelife>(9, OnPlayerReLife);
		netData.RegHandle<usercmd.MsgPlayerMove>(7, OnPlayerMove);
		netData.RegHandle<usercmd.MsgPlayerStop>(8, OnPlayerStop);
		netData.RegHandle<usercmd.MsgForceSetPlayerPosition>(44, OnForcePlayerPosition);
		netData.RegHandle<usercmd.MsgAddCellObj>(21, OnAddSceneObj);
		netData.RegHandle<usercmd.MsgTop>(2, OnMsgTop);
        netData.RegHandle<usercmd.RetTeamRankList>( 45, OnMsgTeamTop );
		netData.RegHandle<usercmd.MsgSceneObjPush>(26, OnSceneObjPush);
        netData.RegHandle<usercmd.MsgSceneResult>( 33, OnSceneResultMsg );
        netData.RegHandle<usercmd.MsgSkill>( 37, OnStartSkill );
        netData.RegHandle<usercmd.MsgStartBuff>( 35 , OnBuffStart );
        netData.RegHandle<usercmd.MsgEndBuff>( 36 , OnBuffEnd );
        netData.RegHandle<usercmd.MsgObjBeginMove>( 39, OnBulletCreate );
        netData.RegHandle<usercmd.MsgObjEndMove>( 40, OnBulletDestroy );
        netData.RegHandle<usercmd.MsgObjFly>( 41 , OnBulletObjBindCreate );
        netData.RegHandle<usercmd.MsgForceSetPlayerSpeed>( 84, OnSetPlayerSpeed );
        netData.RegHandle<usercmd.RetVoiceInfo>( 27, OnRetVoiceInfo );
        netData.RegHandle<usercmd.RetToSpeak>( 47, OnToSpeak );
        netData.RegHandle<usercmd.RetSpeakUser>( 48, OnRetSpeakUser );
        netData.RegHandle<usercmd.FrameMsgSync>(20, OnFrameMsg);
        netData.RegHandle<usercmd.ClientHeartBeat>(12, OnHeartBeat);
    }

    /// <summary>
    /// Callback of the latest ToSpeak request. A second request made before the reply replaces the
    /// first callback.
    /// </summary>
    private static Action<int> OnOk = null;
	/// <summary>
	/// Asks for the microphone with command 47. The reply comes back to OnToSpeak through the
	/// handler registered for 47.
	/// </summary>
	public void ToSpeak(Action<int> onok)
	{
		Debuger.Log( "ToSpeak" );
        OnOk = onok;
		NetManager.instance.Send(47, new usercmd.ReqToSpeak());
	}

    /// <summary>
    /// Acts only when the mic feature is open and the local player is the hero. On RetCode 0 it
    /// starts recording for speak.Time, reports speak.Money to the stored callback once, and starts
    /// sending through either the plugin path or the built-in path.
    /// </summary>
    private static void OnToSpeak(usercmd.RetToSpeak speak)
	{
        if ( !MicPhoneCenter.isOpenMic ) {
            return;
        }
        if (!Singleton<PlayerMgr>.Instance.blIsHeroSelf) {
            return;
        }

		Debuger.Log( "OnToSpeak:" + speak.RetCode );
        if (speak.RetCode == 0)
		{
            MicPhoneCenter.instance.StartRecordMic(speak.Time);
            if(OnOk != null) {
                OnOk.Invoke((int)speak.Money);
                OnOk = null;
            }
            if ( MicPhoneCenterPlugins.isUsePluginsAudio ) {
                MicPhoneCenterPlugins.instance.StartSendNetSpeak();
            }
            else {
                MicPhoneCenter.instance.StartSendNetSpeak();
            }
		}
	}

    /// <summary>
    /// Records who holds the mic. If it is someone else, the local mic end time becomes now plus
    /// NeedTm and playback starts; incoming audio is received only when talk is switched on.
    /// Nothing is played for the local player.
    /// </summary>
    private static void OnRetSpeakUser(usercmd.RetSpeakUser user)
	{
        if ( !MicPhoneCenter.isOpenMic ) {
            return;
        }
		Debuger.Log("OnRetSpeakUser:" + user.Name);
        MicPhoneCenter.instance.TalkingPlayerID = user.Id;
        MicPhoneCenter.instance.TalkingPlayerName = user.Name;
        MicPhoneCenter.instance.IsBaned = user.IsBaned;
        // An empty name has already been applied above; here it is only logged.
        if (string.IsNullOrEmpty(user.Name)) {
            UnityEngine.Debug.LogWarning( "OnRetSpeakUser:" + user.Name );
        }
        if (user.Id != LocalDataManager.ID)
		{
            MicPhoneCenter.instance.OverTime = Time.time + user.NeedTm;
            MicPhoneCenter.instance.StartPlayMic(user.TotalTm, user.NeedTm);
            if (LocalDataManager.IsTalkON) {
                if ( MicPhoneCenterPlugins.isUsePluginsAudio ) {
                    MicPhoneCenterPlugins.instance.StartReciveNetSpeak( user.TotalTm );
                }
                else {
                    MicPhoneCenter.instance.StartReciveNetSpeak();
                }
            }
		}
	}

    /// <summary>
    /// Switches the voice server only when the room id changes, so repeated info for the same room
    /// is ignored. The room id is recorded even when talk is off, and the mic is registered only
    /// when talk is on.
    /// </summary>
    private static void OnRetVoiceInfo(usercmd.RetVoiceInfo info)
	{
        if ( !MicPhoneCenter.isOpenMic ) {
            return;
        }
		Debuger.Log("OnRetVoiceInfo:" + info.Address);
        if (Singleton<BattleDataModel>.Instance.m_uintRoomID != info.RoomId)
		{
            MicPhoneCenter.instance.SetIP(info.Address);
            Singleton<BattleDataModel>.Instance.m_uintRoomID = info.RoomId;
            if (LocalDataManager.IsTalkON) {
                MicPhoneCenter.instance.RegisterMic();
            }
		}
	}

    /// <summary>
    /// The handlers from here on drop a null message and pass the rest unchanged to the model
    /// singleton named in each one.
    /// </summary>
    public static void OnStartSkill(usercmd.MsgSkill msg) {
        if (msg == null)
            return;
        Singleton<BallCmdModel>.Instance.OnPlayerStartSkill( msg );
    }

    public static void OnBuffStart(usercmd.MsgStartBuff msg) {
        if (msg == null)
            return;
        Singleton<BallCmdModel>.Instance.OnBuffStart( msg );
    }

    public static void OnBuffEnd(usercmd.MsgEndBuff msg) {
        if (msg == null)
            return;
        Singleton<BallCmdModel>.Instance.OnBuffEnd( msg );
    }

    public static void OnHeartBeat(usercmd.ClientHeartBeat msg) {
        if (msg == null) {
            return;
        }
        Singleton<BallCmdModel>.Instance.OnClientHeartBeat( msg );
    }

    public static void OnSceneObjPush(usercmd.MsgSceneObjPush msg) {
        if (msg == null) {
            return;
        }
        Singleton<BallCmdModel>.Instance.OnSceneObjPush( msg );
    }

    public static void OnMsgTop(usercmd.MsgTop msg) {
        if (msg == null) {
            return;
        }
        Singleton<BattleDataModel>.Instance.UpdateTopPlayers( msg );
    }

    public static void OnMsgTeamTop(usercmd.RetTeamRankList msg) {
        if (msg == null) {
            return;
        }
        Singleton<BattleDataModel>.Instance.UpdateTeamTopPlayer( msg );
    }

    public static void OnAddSceneObj(usercmd.MsgAddCellObj msg) {
        if (msg == null) {
            return;
        }
        // Only the objs list is forwarded, not the message itself.
        Singleton<BallCmdModel>.Instance.AddCellObj( msg.objs );
    }

    public static void OnPlayerMove(usercmd.MsgPlayerMove msg) {
        if (msg == null) {
            return;
        }
        Singleton<BallCmdModel>.Instance.AddPlayerMove( msg );
    }

    public static void OnPlayerStop(usercmd.MsgPlayerStop msg) {
        if (msg == null) {
            return;
        }
        Singleton<BallCmdModel>.Instance.AddPlayerStop( msg );
    }

    public static void OnForcePlayerPosition(usercmd.MsgForceSetPlayerPosition msg) {
        if (msg == null) {
            return;
        }
        Singleton<BallCmdModel>.Instance.ForceSetPlayerPosition( msg );
    }

    /// <summary>
    /// Server positions are integers in hundredths, so Realposx 1250 becomes 12.5. The X,Z
    /// direction is normalized and the target is placed 60 units ahead: X 3 and Z 4 give (0.6, 0,
    /// 0.8), a target offset of 36 and 48. Speed is divided by 100 in the same way.
    /// </summary>
    public static void OnBulletCreate(usercmd.MsgObjBeginMove msg) {
        var pos = new Vector3( msg.Realposx / 100f, 0f, msg.Realposz / 100f );
        var dir = new Vector3( msg.X, 0f, msg.Z );
        dir.Normalize();
        Debuger.LogWarning( "OnBulletCreate:: dir == " + dir );
        // A zero direction normalizes to the zero vector in Unity, so in that case the target
        // equals the start.
        var tarPos = pos + dir * 60f;
        BulletMgr.Instance.OnCreateBullet( msg.ObjId, (BulletType)msg.ObjType, pos, tarPos, msg.Speed / 100f, 0f );
    }

    /// <summary>
    /// The end position is first written into the target of an existing bullet, then the manager
    /// destroys the bullet at the same scaled point.
    /// </summary>
    public static void OnBulletDestroy(usercmd.MsgObjEndMove msg) {
        var b = BulletMgr.Instance.GetBullet( msg.ObjId, (BulletType)msg.ObjType );
        if (b != null) {
            b.m_kTargetPos = new Vector3( msg.Realposx / 100f, 0f, msg.Realposz / 100f );
        }
        BulletMgr.Instance.OnDestroyBullet( msg.ObjId, (BulletType)msg.ObjType, msg.Realposx / 100f, msg.Realposz / 100f );
    }

    /// <summary>
    /// The bullet starts at Vector3.zero and flies to the scaled position. The last argument is 30
    /// here and 0 in OnBulletCreate.
    /// </summary>
    public static void OnBulletObjBindCreate(usercmd.MsgObjFly msg) {
        var pos = new Vector3( msg.Realposx / 100f, 0f, msg.Realposz / 100f );
        BulletMgr.Instance.OnCreateBullet( msg.ObjId, (BulletType)msg.ObjType, Vector3.zero, pos, msg.Speed /100f, 30f );
    }

    /// <summary>
    /// Speed arrives in hundredths, so 250 becomes 2.5.
    /// </summary>
    public static void OnSetPlayerSpeed(usercmd.MsgForceSetPlayerSpeed msg) {
        var speed = msg.speed / 100f;
        Singleton<BallCmdModel>.Instance.SetPlayerSpeed( msg.Id, speed );
    }

    /// <summary>
    /// Frame sync messages are queued into FrameMsgProcess, not applied here.
    /// </summary>
    public static void OnFrameMsg(usercmd.FrameMsgSync msg) {
        if (msg == null) {
            return;
        }
        Singleton<FrameMsgProcess>.Instance.AddFrameMsg( msg );
    }

    public static void OnEndRoom(usercmd.MsgEndRoom msg) {
        if (msg == null) {
            return;
        }
        Singleton<BallCmdModel>.Instance.RoomEnd( msg );
    }

    public static void OnPlayerReLife(usercmd.MsgRelife msg) {
        if (msg == null) {
            return;
        }
        Singleton<BallCmdModel>.Instance.AddPlayerReLife( msg );
    }

    /// <summary>
    /// On success, the model receives the result, the game socket is marked logged in, and the
    /// battle mode is copied from curModel. If Address is exactly host:port with a numeric port,
    /// the UDP channel is opened with conv; a malformed address skips UDP without any message.
    /// </summary>
    public static void OnMsgLoginResult(usercmd.MsgLoginResult result)
	{
		if (result.ok)
		{
            Singleton<BallCmdModel>.Instance.OnLoginResult( result );
			NetManager.instance.LoginOk = true;
			string[] address = result.Address.Split(':');
			int port = 0;
            Singleton<BattleDataModel>.Instance.m_intBattleMode = NetworkUpdater.instance.curModel;
			if (address.Length == 2 && int.TryParse(address[1], out port))
			{
                CheckConnectedUDP(NetManager.instance, address[0], port, result.conv);

                Debuger.Log("[NetWorkupdater.OnMsgLoginResult() => ip:" + address[0] + " port:" + port + " conv:" + result.conv + "]");
			}
		}
		else
		{
			Debuger.Log("[NetWorkupdater.OnMsgLoginResult() => 登录场景失败]");
		}
	}

    public static void OnSceneResultMsg(usercmd.MsgSceneResult msg) {
        Singleton<BallCmdModel>.Instance.OnSceneResult( msg );
    }

    /// <summary>
    /// Each of these handlers forwards a single field of its message, or the whole message, to
    /// BallCmdModel.
    /// </summary>
    private static void OnMsgAddSceneItem(usercmd.MsgAddSceneItem item)
	{
		Singleton<BallCmdModel>.Instance.AddSceneItem(item.sitems);
	}

	private static void OnMsgRemoveSceneItem(usercmd.MsgRemoveSceneItem item)
	{
		Singleton<BallCmdModel>.Instance.RemoveSceneItem(item.DelInfos);
	}

	private static void OnMsgBombAdd(usercmd.MsgBombAdd result)
	{
		Singleton<BallCmdModel>.Instance.AddBomb(result.bombs);
	}

	private static void OnMsgBombExp(usercmd.MsgBombExp result)
	{
		Singleton<BallCmdModel>.Instance.RemoveBomb(result);
	}

	private static void OnAddCellObj(usercmd.MsgAddCellObj obj)
	{
		Singleton<BallCmdModel>.Instance.AddCellObj(obj.objs);
	}

	private static void OnMsgKillObj(usercmd.MsgKillCellObj result)
	{
		Singleton<BallCmdModel>.Instance.OnKillObj(result.Id);
	}

	private static void OnMsgRemovePlayer(usercmd.MsgRemovePlayer player)
	{
		Singleton<BallCmdModel>.Instance.RemovesPlayer(player.id);
	}

	private static void OnMsgAddPlayer(usercmd.MsgAddPlayer player)
	{
		Singleton<BallCmdModel>.Instance.AddPlayer(player.player);
	}

	private static void OnMsgDeath(usercmd.MsgDeath death)
	{
		Singleton<BallCmdModel>.Instance.AddPlayerDeath(death);
	}

    private static void OnMsgHeroDeath(usercmd.DeathBox death) {
        Singleton<BallCmdModel>.Instance.AddHeroDeath( death );
    }

    /// <summary>
    /// Builds the skill cast request. targetID is cast to uint and everything is sent as command
    /// 34. Coordinates are passed as the integers the caller supplies.
    /// </summary>
    public void ReqCastSkill(uint skillID, int vectX = 0, int vectZ = 0, int realPosX = 0, int realPosZ = 0, int targetID = 0 ,uint way = 0) {
        usercmd.MsgSkillCastReq msg = new usercmd.MsgSkillCastReq();
        msg.SkillId = skillID;
        msg.X = vectX;
        msg.Z = vectZ;
        msg.Realposx = realPosX;
        msg.Realposz = realPosZ;
        msg.TargetId = (uint)targetID;
        msg.Way = way;
        NetManager.instance.Send(34, msg);
    }

    /// <summary>
    /// Push request for a scene object, sent with command 26. Replies on id 26 go to
    /// OnSceneObjPush.
    /// </summary>
    public void ReqPushNpc(uint uid, uint dir) {
        usercmd.MsgSceneObjPush msg = new usercmd.MsgSceneObjPush();
        msg.Id = uid;
        msg.Way = dir;
        NetManager.instance.Send( 26, msg );
    }

    /// <summary>
    /// Move request sent as command 6, carrying the direction and the current position as integers.
    /// </summary>
    public void ReqPlayerMove(int moveX, int moveZ , int currPosX, int currPosZ) {
        usercmd.MsgMove msg = new usercmd.MsgMove();
        msg.X = moveX;
        msg.Z = moveZ;
        msg.Realposx = currPosX;
        msg.Realposz = currPosZ;
        NetManager.instance.Send( 6, msg );
    }

    /// <summary>
    /// Tells the server the scene has loaded, listing the two equipped skills from
    /// LocalDataManager.
    /// </summary>
    public void ReqLoadSceneComplete() {
        usercmd.MsgLoadScene msg = new usercmd.MsgLoadScene();
        msg.ok = true;
        msg.skills.Add((uint)LocalDataManager.Skill1);
        msg.skills.Add((uint)LocalDataManager.Skill2);
        
        
        NetManager.instance.Send( 32, msg );
    }

    public void ReqPlayerReLife() {
        NetManager.instance.Send( 9, new usercmd.MsgRelife() );
    }

    /// <summary>
    /// Bomb placement request sent as command 13. Placed bombs come back on id 13 through
    /// OnMsgBombAdd.
    /// </summary>
    public void ReqMsgBombAdd(int realPosX, int realPosZ) {
        NetManager.instance.Send( 13, new usercmd.ReqBombAdd() { Realposx = realPosX, Realposz = realPosZ } );
    }

    /// <summary>
    /// Socket error command 25 is shown with the same messages as HTTP errors.
    /// </summary>
    public static void OnErrorMsg(usercmd.RetErrorMsg msg)
	{
        if (msg != null)
			ErrCodeTips(msg.RetCode, null);
	}

	/// <summary>
	/// Room login over the game socket using the key from HTTP. The name and key are also saved
	/// here and on LocalDataManager, and then P2PWorkUpdate is initialised.
	/// </summary>
	public void MsgLogin(string name, string key, bool isNew)
	{
		NetManager.instance.Send(1, new usercmd.MsgLogin
		{
			key = key,
			name = name,
			carrer = (uint)LocalDataManager.CarrerId
		});
		this.PlayerName = name;
		this.LoginKey = key;
		LocalDataManager.PlayerName = name;
        P2PWorkUpdate.instance.Init();
	}

    /// <summary>
    /// Each HTTP wrapper below posts one command id to a path with key/value pairs. The reply type
    /// in the callback must match that command.
    /// </summary>
    public void HttpReRelationStat(Action<usercmd.RetRelationStat, usercmd.RetErrorMsg> callBack, bool loading = true)
    {
        // The loading flag is set on the shared NetManager.instance just before this request is
        // sent.
        NetManager.instance.NeedLoading = loading;
        NetManager.instance.httpRequest( HttpMsgURL, 28, callBack,
            'u', LocalDataManager.ID );
    }

    public void HttpReqDetailInfo( Action<usercmd.RetDetailInfo, usercmd.RetErrorMsg> callBack, ulong uid)
    {
        NetManager.instance.httpRequest(HttpMsgURL, 13, callBack,
             'u', uid );
    }

    public void HttpReqMathList(Action<usercmd.RetMatchList, usercmd.RetErrorMsg> callBack, ulong uid)
    {
        NetManager.instance.httpRequest(HttpMsgURL, 14, callBack,
             'u',uid );
    }

    public void HttpReqAddStar(Action<usercmd.RetErrorMsg> callBack, ulong uid )
    {
        NetManager.instance.httpRequest( HttpMsgURL, 18, callBack,
            'u', uid );
    }

    public void HttpReqSetIcon(Action<usercmd.RetErrorMsg> callBack , int icon)
    {
        // Icon change sends the local id, the icon number and an empty p field.
        NetManager.instance.httpRequest( HttpMsgURL, 17, callBack,
            'u', LocalDataManager.ID, 'i', icon, 'p', string.Empty);
    }

    public void HttpReqFollowList(Action<usercmd.RetFollowList, usercmd.RetErrorMsg> callBack, uint min = 0, uint max = 5)
    {
        // p is sent as min,max, which is 0,5 with the defaults.
        NetManager.instance.httpRequest( HttpMsgURL, 21,  callBack,
            'u', LocalDataManager.ID, 'p', String.Format("{0},{1}",min,max) );
    }

    public void HttpReqFirendList(Action<usercmd.RetFriendList, usercmd.RetErrorMsg> callBack, uint min = 0, uint max = 5)
    {
        NetManager.instance.httpRequest( HttpMsgURL, 73, callBack,
            'u', LocalDataManager.ID, 'p', String.Format( "{0},{1}", min, max ) );
    }

    public void HttpReqFansList(Action<usercmd.RetFansList, usercmd.RetErrorMsg> callBack, uint min = 0, uint max = 6)
    {
        NetManager.instance.httpRequest( HttpMsgURL, 22,  callBack,
            'u', LocalDataManager.ID, 'p', String.Format( "{0},{1}", min, max ) );
    }

    public void HttpReqEnemyList(Action<usercmd.RetBlackList, usercmd.RetErrorMsg> callBack)
    {
        NetManager.instance.httpRequest( HttpMsgURL, 23, callBack,
            'u', LocalDataManager.ID );
    }

    public void HttpReqBansList(Action<usercmd.RetBanInfoList, usercmd.RetErrorMsg> callBack) {
        // Ban-list commands 101, 102 and 103 use a toid field instead of u.
        NetManager.instance.httpRequest( HttpMsgURL, 102, callBack,
            "toid", LocalDataManager.ID );
    }

    public void HttpAddFollow(Action<usercmd.RetErrorMsg> callBack, string usrName)
    {
        NetManager.instance.httpRequest( HttpMsgURL, 19, callBack,
            'a', usrName );
    }

    public void HttpAddFollow(Action<usercmd.RetErrorMsg> callBack, ulong Id)
    {
        NetManager.instance.httpRequest( HttpMsgURL, 19, callBack,
            'u', Id );
    }

    public void HttpUnFollow(Action<usercmd.RetErrorMsg> callBack, ulong Id)
    {
        NetManager.instance.httpRequest( HttpMsgURL, 20, callBack,
            'u', Id );
    }

    public void DelBanList(Action<usercmd.RetErrorMsg> callback, ulong id) {
        NetManager.instance.httpRequest(HttpMsgURL, 103, callback,
            "toid", id);
    }

    public void AddBanList(Action<usercmd.RetErrorMsg> callback, ulong id) {
        NetManager.instance.httpRequest( HttpMsgURL, 101, callback,
            "toid", id );
    }

    public void AddRemark(Action<usercmd.RetErrorMsg> callback, ulong id, string text) {
        NetManager.instance.httpRequest(HttpMsgURL, 109, callback,
            "u", id, "t", text);
    }

    public void GetTopMessages(Action<usercmd.RetGetTopMessages, usercmd.RetErrorMsg> callback, ulong id) {
        NetManager.instance.httpRequest(HttpMsgURL, 94, callback,
            "u", id);
    }

    public void RetNextMessage(Action<usercmd.RetRecentMessages, usercmd.RetErrorMsg> callback, ulong id, string mid) {
        NetManager.instance.httpRequest(HttpMsgURL, 86, callback,
            "u", id, "mid", mid);
    }

    public void GetNewMessages(Action<usercmd.RetNewMessages, usercmd.RetErrorMsg> callback, ulong id, string mid) {
        NetManager.instance.httpRequest(HttpMsgURL, 93, callback,
            "u", id, "mid", mid);
    }

    public void RetLeaveMessage(Action<usercmd.RetErrorMsg> callBack, ulong id, string content) {
        NetManager.instance.httpRequest(HttpMsgURL, 87, callBack,
            "u", id, "t", content);
    }

    public void RetReplayMessage(Action<usercmd.RetErrorMsg> callBack, string mid, string content) {
        NetManager.instance.httpRequest( HttpMsgURL, 88, callBack,
            "mid", mid, "t", content );
    }

    public void RetAddMesStar(Action<usercmd.RetErrorMsg> callBack, string mid) {
        NetManager.instance.httpRequest( HttpMsgURL, 90, callBack,
            "mid", mid );
    }

    public void RetDelMsgStar(Action<usercmd.RetErrorMsg> callBack, string mid) {
        NetManager.instance.httpRequest( HttpMsgURL, 91, callBack,
            "mid", mid );
    }

    public void RetDeleteMessage(Action<usercmd.RetErrorMsg> callBack, string mid) {
        NetManager.instance.httpRequest( HttpMsgURL, 89, callBack,
            "mid", mid );
    }

    /// <summary>
    /// Account operations use the /accopt path on LoginServer instead of /msg.
    /// </summary>
    public void HttpAccoptCheckBindTel(Action<usercmd.RetErrorMsg> callback, string tel) {
        NetManager.instance.httpRequest(LoginServer + "/accopt", 155, callback,
            "tel", tel);
    }

    public void HttpAccoptAskBindCode(Action<usercmd.RetErrorMsg> callback, string tel) {
        NetManager.instance.httpRequest( LoginServer + "/accopt", 161, callback,
            "tel", tel );
    }

    public void HttpAccoptBindTel(Action<usercmd.RetErrorMsg> callback, string code, string dev, string tel, string p) {
        NetManager.instance.httpRequest( LoginServer + "/accopt", 49, callback,
            "code", code, "dev", dev, "tel", tel, "p", p );
    }

    /// <summary>
    /// args are passed straight through as the key/value list, so the caller must supply them in
    /// pairs.
    /// </summary>
    public void HttpFillInfo(Action<usercmd.RetErrorMsg> callBack, params object[] args) {
        NetManager.instance.httpRequest(HttpMsgURL, 15, callBack, args);
    }

    public void HttpAccoptChangePasswd(Action<usercmd.RetErrorMsg> callback, string oldStr, string newStr) {
        NetManager.instance.httpRequest( LoginServer + "/accopt", 162, callback,
            "old", oldStr,"new", newStr);
    }

    public void HttpAcceptAskChangeAccount(Action<usercmd.RetAskChangeAcc,usercmd.RetErrorMsg> callback, string dev) {
        NetManager.instance.httpRequest( LoginServer + "/accopt", 156, callback,
            "dev", dev );
    }

    public void HttpAccoptAskTelCode(Action<usercmd.RetErrorMsg> callback) {
        NetManager.instance.httpRequest( LoginServer + "/accopt", 158, callback );
    }

    public void HttpAccoptSubmitTelCode(Action<usercmd.RetErrorMsg> callback, string dev, string code) {
        NetManager.instance.httpRequest( LoginServer + "/accopt", 159, callback,
            "dev", dev, "code", code);
    }

    public void HttpAccoptCheckAccount(Action<usercmd.CheckAccountRet,usercmd.RetErrorMsg> callback, string name) {
        NetManager.instance.httpRequest( LoginServer + "/accopt", 160, callback,
            "name", name);
    }

    public void AccoptChangeAccount(Action<usercmd.RetErrorMsg> callback, string name, string dev) {
        NetManager.instance.httpRequest( LoginServer + "/accopt", 157, callback,
            "name", name, "dev",dev );
    }

    public void ChangetelAskTel(Action<usercmd.UserTel, usercmd.RetErrorMsg> callback) {
        // Phone lookup uses its own /changetel path with command 150 and no arguments.
        NetManager.instance.httpRequest( LoginServer + "/changetel", 150, callback );
    }

    /// <summary>
    /// A null or empty follows string sends nothing, so callBack is never called.
    /// </summary>
    public void HttpCheckFollows(Action<usercmd.RetCheckFollows, usercmd.RetErrorMsg> callBack, string follows)
    {
        if (!String.IsNullOrEmpty(follows))
        {
            NetManager.instance.httpRequest( HttpMsgURL, 30, callBack,
                'f', follows );
        }
    }

    public void ToBanVoice(Action<usercmd.RetErrorMsg> callback, ulong pid, uint rid) {
        NetManager.instance.httpRequest( HttpMsgURL, 163, callback, "u", pid, "rid", rid );
    }

    public void ToUnBanVoice(Action<usercmd.RetErrorMsg> callback, ulong pid, uint rid) {
        NetManager.instance.httpRequest( HttpMsgURL, 164, callback, "u", pid, "rid", rid );
    }

    public void HttpKillerNumRankList(Action<usercmd.RetEatNumRankList, usercmd.RetErrorMsg> callBack, int day)
    {
        NetManager.instance.httpRequest(HttpMsgURL, 31, callBack,
            't', day );
    }

    public void HttpRetFansNumRankList(Action<usercmd.RetFansNumRankList, usercmd.RetErrorMsg> callBack, int day)
    {
        NetManager.instance.httpRequest( HttpMsgURL, 32, callBack,
            't', day );
    }

	/// <summary>
	/// Sends a heartbeat on each logged-in socket once realtime reaches that socket's
	/// SendHeartTime. Each send is followed by setSendHeartTime, so the next check is made against
	/// the time it sets.
	/// </summary>
	private void SendHeartPack()
	{
		if (NetManager.instance.isConnectedLoginOK && Time.realtimeSinceStartup >= NetManager.instance.SendHeartTime)
		{
            SendClientHeartBeat();
		}
        if (NetManager.instanceTeam.isConnectedLoginOK && Time.realtimeSinceStartup >= NetManager.instanceTeam.SendHeartTime) {
            SendReqHeartBeat();
        }
	}

    /// <summary>
    /// Team heartbeat, command 10, used for the team socket.
    /// </summary>
    public void SendReqHeartBeat() {
        NetManager.instanceTeam.Send( 10, new usercmd.ReqHeartBeat() );
        NetManager.instanceTeam.setSendHeartTime();
    }

	public void SendClientHeartBeat()
	{
		// Game heartbeat, command 12, is sent with an extra true flag. The send time is recorded
		// on BallCmdModel.
		NetManager.instance.Send(12, new usercmd.ClientHeartBeat(), true);
		NetManager.instance.setSendHeartTime();
		Singleton<BallCmdModel>.Instance.m_sendDataTime = DateTime.Now;
	}

	/// <summary>
	/// Handles a lost game socket. It disconnects, cancels this component's coroutines and shows a
	/// one-button dialog. Whatever value the dialog's callback receives, it clears the end-of-room
	/// flag and returns to the login screen and the Login stage.
	/// </summary>
	public static void OnLostConnect()
	{
		NetManager.instance.Disconnect(true);
		instance.StopAllCoroutines();
        Action<bool> cb = ( bool value ) =>
        {
            Singleton<BattleDataModel>.Instance.m_blIsEndRoom = false;
            Singleton<UIManager>.Instance.ShowUI( GamePanelResName.Login );
            Singleton<GameStageMachine>.Instance.ChangeStage( GameStageMachine.StageType.Login );
        };

        Singleton<UIAlertMgr>.Instance.ShowTitleConfirm( "断线提示", "服务器已断开链接，请重新登录", ConfirmType.SingleBtn, false, cb , "确定" , "取消");
    }
    /// <summary>
    /// Calls GetClientId on the current Android activity through AndroidJavaClass and returns the
    /// string it gives back.
    /// </summary>
    private string GetClientID() {
        string mm_result = "";
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );
        mm_result = obj_Activity.Call<string>( "GetClientId" );
        return mm_result;
    }

	/// <summary>
	/// Unity's per-device identifier. It is used as the dev field and in both signatures.
	/// </summary>
	public static string GetDeviceInfo()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

}
