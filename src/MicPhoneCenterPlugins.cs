/*
 * Drives voice chat through methods on the Android current activity, reached by JNI calls. Awake
 * publishes the instance, resets recording state and pushes config values to the native side. A
 * mic session mutes all game sound, starts the native recorder after a 0.5 second delay and, when
 * timed, ends itself once leftTime runs out; an incoming speech mutes sound for a given time and
 * then sends the stop notice. Update runs these countdowns each frame, so timing depends on the
 * component being active. Room registration, muting of single users and an HTTP voice report are
 * also sent from here.
 */
using UnityEngine;
using System.Collections;

public class MicPhoneCenterPlugins : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently woken component.
    /// </summary>
    public static MicPhoneCenterPlugins instance { get; private set; }
    /// <summary>
    /// 讲话时间
    /// </summary>
    public static int RTime = 7;
    public static bool isUsePluginsAudio = true;
    public static bool isUseNoMicNew = true;

    void Awake()
    {
        instance = this;
        isUsePluginsAudio = true;
        Init();
        if (Singleton<ConfigManager>.Instance.GetGameConfig("SetCheckMicOpen") != null)
        {
            SetCheckMicOpen(Singleton<ConfigManager>.Instance.GetGameConfig("SetCheckMicOpen").Config);
        }
        if(Singleton<ConfigManager>.Instance.GetGameConfig("isUseNoMicNew")!= null)
        {
            // int.Parse throws on config text that is not an integer, which would stop the rest of
            // Awake from running.
            isUseNoMicNew = int.Parse(Singleton<ConfigManager>.Instance.GetGameConfig("isUseNoMicNew").Config) == 1;
        }
        RefreshIOSMicModel();
    }

    void Start()
    {
    }

    /// <summary>
    /// Also run from Awake, so every new component starts with no mic session and no remaining
    /// time.
    /// </summary>
    public void Init()
    {
        isRecord = false;
        leftTime = 0f;
    }

    public bool isLiving { get; private set; }
    /// <summary>
    /// True only for a timed recording, which Update ends when leftTime drops below zero.
    /// </summary>
    public bool isRecording { get; private set; }
    /// <summary>
    /// True while any mic session, timed or not, is open.
    /// </summary>
    public bool isRecord { get; private set; }
    public float leftTime { get; private set; }
    /// <summary>
    /// A display level picked at random between 0.3 and 1 every 0.1 seconds while recording, not
    /// read from the microphone.
    /// </summary>
    public float RecordVolume { get; private set; }
    public void StartLive()
    {
        isLiving = true;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("StartLive");
            }
        }
        // Time 0 skips the timed branch, so a live session records with no time limit.
        StartRecordMic(0);
    }

    public void StopLive()
    {
        isLiving = false;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("StopLive");
            }
        }
        // EndRecordMic here restores game volume unless a timed recording is in progress.
        EndRecordMic();
    }

    public void StartRecordMic(uint time)
    {
        // Timed start: StopLive runs EndRecordMic, which clears isRecord, so the block below
        // always opens a fresh session. Example: StartRecordMic(7) mutes sound, starts the native
        // recorder about 0.5 s later and ends after about 7 s.
        if (!isRecording && time > 0)
        {
            isRecording = true;
            leftTime = time;
            StopLive();
        }
        if (!isRecord)
        {
            isRecord = true;
            //更改声音数值
            SoundManager.instance.setAllVol(0);
            leftTime = time;
            isBeginDelay = true;
            soundDelayTime = 0.5f;
        }
    }

    public void EndRecordMic()
    {
        // Volume stays muted when a timed recording ends through StopLive; Update clears
        // isRecording before calling this, so a timed recording's normal end does restore it.
        if (!isRecording)
        {
            //还原声音
            SoundManager.instance.setAllVol(1);
        }
        isRecord = false;
        isBeginDelay = false;
        StopMicRecoder();
    }

    /// <summary>
    /// Countdown to the next RecordVolume refresh: 0.2 s for the first, then every 0.1 s.
    /// </summary>
    public float duatTime = 0.2f;

    bool isFadeMusic = false;
    bool isBeginDelay = false;

    private float serverRecordVolume;

    private bool isReciveSoundBuffer;

    private bool isSendSoundBuffer;

    private bool isNetStartSendSpeak;

    private bool isNetStartReciveSpeak;

    /// <summary>
    /// Check window shared by the send and receive speech checks, reset to 5 s when either starts.
    /// </summary>
    private float waitTime = 5f;

    /// <summary>
    /// Seconds of muted game sound left for an incoming speech, set by StartReciveNetSpeak.
    /// </summary>
    private float fadeLeftTime;

    /// <summary>
    /// 测试一点大小 如果说太小的话 等服务器减去静音 尴尬
    /// </summary>
    private float soundDelayTime = 0.5f;
    public void Update()
    {
        // Three independent countdowns: the recording limit with the volume meter, the
        // incoming-speech mute and the delayed recorder start.
        if (isRecord)
        {
            if (isRecording)
            {
                if (leftTime < 0)
                {
                    isRecording = false;
                    EndRecordMic();
                    // The early return skips the fade and delay timers for this frame.
                    return;
                }
                else
                {
                    leftTime -= Time.deltaTime;
                }
            }
            if (duatTime < 0)
            {
                duatTime = 0.1f;
                RecordVolume = UnityEngine.Random.RandomRange(0.3f, 1f);
            }
            duatTime -= Time.deltaTime;
        }
        if (isFadeMusic)
        {
            if (fadeLeftTime < 0)  
            {
                isFadeMusic = false;
                // Sound comes back only when no mic session is open, otherwise the session keeps
                // it muted.
                if (!isRecord)
                {
                    SoundManager.instance.setAllVol(1);
                }
                NoticeStopSpeak();
                return;
            }
            else
            {
                fadeLeftTime -= Time.deltaTime;
            }
        }
        if(isBeginDelay)
        {
            // After the 0.5 s delay the native recorder starts and the timer is rearmed for the
            // next session.
            if(soundDelayTime < 0)
            {
                soundDelayTime = 0.5f;
                isBeginDelay = false;
                StartMicRecoder();
            }
            soundDelayTime -= Time.deltaTime;
        }
    }

    string IPStr = string.Empty;

    public void SetUDPIP(string param)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("SetUDPIP", param);
            }
        }
        // Keeps only the text before the first '|'; a parameter without '|' is kept whole.
        IPStr = param.Split('|')[0];
    }

    public void InitUDPAudio()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("InitUDPAudio");
            }
        }
    }

    public void RegisterMic()
    {
        // Builds "room|team|uid", with 0 for no team or when the hero is the local player;
        // example: room 12, team 3, own hero gives "12|3|0".
        string str = Singleton<BattleDataModel>.Instance.m_uintRoomID.ToString();
        if (PlayerMgr.HeroTeamID > 0)
        {
            str = str + "|" + PlayerMgr.HeroTeamID;
        }
        else
        {
            str += "|0";
        }
        if (!Singleton<PlayerMgr>.Instance.blIsHeroSelf)
        {
            str = str + "|" + PlayerMgr.HeroUID.ToString();
        }
        else
        {
            str += "|0";
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("RegisterMic", str);
            }
        }
    }

    public void DegisterMic()
    {
        string str = Singleton<BattleDataModel>.Instance.m_uintRoomID.ToString();
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("DegisterMic", str);
            }
        }
        // Leaving the room also sends the stop-speaking notice.
        NoticeStopSpeak();
    }

    public void StartMicRecoder()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("StartMicRecoder");
            }
        }
    }

    public void StopMicRecoder()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("StopMicRecoder");
            }
        }
    }

    public void NoticeStartSpeak()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("NoticeStartSpeak");
            }
        }
    }

    public void NoticeStopSpeak()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("NoticeStopSpeak");
            }
        }
    }
    /// <summary>
    /// 屏蔽说话
    /// </summary>
    /// <param name="_userID"></param>
    public void ShieldSpeakMic(ulong _userID)
    {
        // Sends "localID|targetID", the same format that BackShieldSpeakMic uses to lift the
        // block.
        string str = LocalDataManager.ID.ToString() + "|" + _userID.ToString();
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("ShieldSpeakMic", str);
            }
        }
    }
    /// <summary>
    /// 取消屏蔽说话
    /// </summary>
    /// <param name="_userID"></param>
    public void BackShieldSpeakMic(ulong _userID)
    {
        string str = LocalDataManager.ID.ToString() + "|" + _userID.ToString();
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("BackShieldSpeakMic", str);
            }
        }
    }

    public void SetCheckMicOpen(string option)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (jo != null)
            {
                jo.Call("SetCheckMicOpen", option);
            }
        }
    }

    public void SetRecordModel(string option)
    {
    }

    private void CheckSpeak()
    {
        // After the 5 s window, reports state 0 if no sound was sent and 2 if it was, and state 3
        // if no sound was received.
        if(!isUsePluginsAudio)
        {
            return;
        }
        if(isNetStartSendSpeak)
        {
            if(waitTime <= 0)
            {
                isNetStartSendSpeak = false;
                if(!isSendSoundBuffer)
                {
                    SendSpeakCheck(0);
                }
                else
                {
                    SendSpeakCheck(2);
                }
            }
            waitTime -= Time.deltaTime;
        }
        if(isNetStartReciveSpeak)
        {
            if(waitTime <= 0)
            {
                isNetStartReciveSpeak = false;
                if(!isReciveSoundBuffer)
                {
                    SendSpeakCheck(3);
                }
            }
            // With both checks active, waitTime drops twice per call, because the two checks share
            // one timer.
            waitTime -= Time.deltaTime;
        }
    }
    /// <summary>
    /// 语音上报
    /// </summary>
    /// <param name="state">状态</param>
    private void SendSpeakCheck(int state)
    {
        // The report fields are player ID, room, server address and port, device, platform,
        // network type, battle mode, remaining time, state, UDP address, a fixed tag, talking
        // player and account.
        StartCoroutine(HttpBugRequest(LocalDataManager.ID,
                                      Singleton<BattleDataModel>.Instance.m_uintRoomID,
                                      NetworkUpdater.instance.ServerIP,
                                      NetworkUpdater.instance.ServerPort,
                                      System.Uri.EscapeDataString(SystemInfo.deviceModel).Trim(','),
                                      Application.platform,
                                      System.Uri.EscapeDataString(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ? "WiFi" : "2G/3G/4G"),
                                      Singleton<BattleDataModel>.Instance.m_intBattleMode.ToString(),
                                      System.Uri.EscapeDataString(QQMath.GetCountTime(Singleton<BattleDataModel>.Instance.GetLastTime())),
                                      state,
                                      IPStr,
                                      "NewSpeak",
                                      MicPhoneCenter.instance.TalkingPlayerID,
                                      System.Uri.EscapeDataString(LocalDataManager.PlayerAccount))
                                      );
    }
    /// <summary>
    /// 开启说话音
    /// </summary>
    /// <param name="_leftTime"></param>
    public void StartReciveNetSpeak(uint _leftTime)
    {
        // Starts the 5 s receive check and mutes game sound for the speech time before telling the
        // native side that speech has started.
        isNetStartReciveSpeak = true;
        waitTime = 5f;
        isReciveSoundBuffer = false;
        // Game sound stays muted for this many seconds; Update then restores volume (unless recording) and sends the
        // stop notice.
        fadeLeftTime = _leftTime;
        isFadeMusic = true;
        SoundManager.instance.setAllVol(0);
        NoticeStartSpeak();
    }
    /// <summary>
    /// 开启发送网络语音
    /// </summary>
    public void StartSendNetSpeak()
    {
        // Starts the 5 s send check.
        isNetStartSendSpeak = true;
        waitTime = 5f;
        isSendSoundBuffer = false;
    }

    IEnumerator HttpBugRequest(params object[] args)
    {
        string url = "http://report.example/report?type=2&params=";
        // Joins all arguments with commas, with no comma after the last; example: arguments 5, 9,
        // x give params=5,9,x.
        for (int i = 0; i < args.Length - 1; i++)
        {
            url += args[i] + ",";
        }
        url += args[args.Length - 1];
        WWW www = new WWW(url);
        Debuger.Log("[语音反馈]" + www.url);
        // The coroutine waits for the request to finish, then logs the response text and any
        // error.
        yield return www;
        if (www.text != null)
        {
            Debuger.Log("[语音反馈]" + www.text);
        }
        if (www.error != null)
        {
            Debuger.Log("[语音反馈]" + www.error);
        }
    }

    public void RefreshIOSMicModel()
    {
        // Passes "1" or "0" from the stored iOS mic setting.
        SetRecordModel(LocalDataManager.IOSMicModel ? "1" : "0");
    }
}
