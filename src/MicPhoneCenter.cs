/*
 * Holds voice chat state and passes recording, address and shielding calls to
 * MicPhoneCenterPlugins when isUsePluginsAudio is set. Without the plugin, recording is only a
 * timer: StartRecordMic sets an end time that isRecording and leftTime read. Another player's
 * speech is tracked the same way through OverTime, which isTalking compares with Time.time.
 * NoSpeakList is kept up to date in both modes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 语音中心: 保存当前讲话人的状态; 用插件语音(isUsePluginsAudio)时录音等调用转给MicPhoneCenterPlugins.
/// 不用插件时这里没有录音设备, 只计录音时间
/// </summary>
public class MicPhoneCenter : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null until the component has woken.
    /// </summary>
    public static MicPhoneCenter instance { get; private set; }
    //语音总开关
    public static bool isOpenMic = true;

    public ulong TalkingPlayerID { get; set; }
    public string TalkingPlayerName { get; set; }
    //服务器标记: 该讲话人已被我屏蔽(1)
    public uint IsBaned { get; set; }
    //当前讲话结束的时间
    public float OverTime { get; set; }
    //本地屏蔽表: 1 屏蔽, 0 取消
    public Dictionary<ulong, int> SpeakBanedDic = new Dictionary<ulong, int>();
    //旧模式屏蔽列表
    public List<ulong> NoSpeakList = new List<ulong>();

    private float _fltRecordEndTime;
    private string _strIP = string.Empty;

    void Awake()
    {
        instance = this;
    }

    //别人正在讲话
    public bool isTalking
    {
        get { return Time.time < OverTime; }
    }

    public bool isRecording
    {
        get { return MicPhoneCenterPlugins.isUsePluginsAudio ? MicPhoneCenterPlugins.instance.isRecording : Time.time < _fltRecordEndTime; }
    }

    public float leftTime
    {
        // Without the plugin, the time left stops at zero: a 5 s recording started at 100 s has 2
        // s left at 103 s and stays at 0 after 105 s.
        get { return MicPhoneCenterPlugins.isUsePluginsAudio ? MicPhoneCenterPlugins.instance.leftTime : Mathf.Max(0f, _fltRecordEndTime - Time.time); }
    }

    public float RecordVolume
    {
        get { return MicPhoneCenterPlugins.isUsePluginsAudio ? MicPhoneCenterPlugins.instance.RecordVolume : 0f; }
    }

    public bool isLiving
    {
        get { return MicPhoneCenterPlugins.isUsePluginsAudio && MicPhoneCenterPlugins.instance.isLiving; }
    }

    public void StartRecordMic(uint time)
    {
        if (MicPhoneCenterPlugins.isUsePluginsAudio)
        {
            MicPhoneCenterPlugins.instance.StartRecordMic(time);
        }
        else
        {
            _fltRecordEndTime = Time.time + time;
        }
    }

    public void StartSendNetSpeak()
    {
        Debuger.Log("[MicPhoneCenter] 开始发送语音 " + _strIP);
    }

    public void StartPlayMic(uint totalTm, uint needTm)
    {
        // Only needTm counts: started at 100 s with needTm 3, isTalking stays true until 103 s.
        OverTime = Time.time + needTm;
    }

    public void StartReciveNetSpeak()
    {
        Debuger.Log("[MicPhoneCenter] 开始接收语音 " + _strIP);
    }

    public void SetIP(string address)
    {
        _strIP = address;
        // With the plugin, the address is also passed on and UDP audio is set up; without it, the
        // address is only stored for the log lines above.
        if (MicPhoneCenterPlugins.isUsePluginsAudio)
        {
            MicPhoneCenterPlugins.instance.SetUDPIP(address);
            MicPhoneCenterPlugins.instance.InitUDPAudio();
        }
    }

    public void RegisterMic()
    {
        if (MicPhoneCenterPlugins.isUsePluginsAudio)
        {
            MicPhoneCenterPlugins.instance.RegisterMic();
        }
    }

    public void ShieldSpeakMic(ulong playerId)
    {
        // The Contains check keeps each player id in the list once, so BackShieldSpeakMic's single
        // Remove call clears it.
        if (!NoSpeakList.Contains(playerId))
        {
            NoSpeakList.Add(playerId);
        }
        if (MicPhoneCenterPlugins.isUsePluginsAudio)
        {
            MicPhoneCenterPlugins.instance.ShieldSpeakMic(playerId);
        }
    }

    public void BackShieldSpeakMic(ulong playerId)
    {
        NoSpeakList.Remove(playerId);
        if (MicPhoneCenterPlugins.isUsePluginsAudio)
        {
            MicPhoneCenterPlugins.instance.BackShieldSpeakMic(playerId);
        }
    }
}
