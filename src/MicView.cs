/*
 * Drives the in-battle voice chat widget: a talk button, a free or paid cost marker, recording
 * volume bars with a countdown, and a banner for the current talker with follow and mute buttons.
 * Start creates the name-lookup helper and InitView caches every child and wires the button
 * handlers. Update then polls the recording state each frame, from MicPhoneCenterPlugins or
 * MicPhoneCenter, and shows or hides the matching pieces. Mic asks NetworkUpdater for a talk slot,
 * and OnMic, its callback, marks the battle as spoken in and shows any cost. _dictFollows
 * remembers, per talking player, whether the follow button should still be offered.
 */
using UnityEngine;
using System.Collections.Generic;

public class MicView : MonoBehaviour
{
    /// <summary>
    /// Looks up children of this object by name; it must have m_gameObj set before InitView uses
    /// it.
    /// </summary>
    private OPLogicBase _opLogic = null;
    private GameObject _startSpeakObj;
    private GameObject _freeObj;
    private UISprite _micSprite;
    private UILabel _speakTimeLabel;
    private GameObject _speakCostObj;
    private GameObject _notFreeObj;
    private UILabel _micCostLabel;
    private UIPlayTween _costTween;
    private UISlider _rightVolSlider;
    private UISlider _leftVolSlider;
    private UILabel _sliderLabel;
    private GameObject _reMicingObj;
    private GameObject _addFollowObj;
    private GameObject _openOrCloseObj;
    private UILabel _openOrCloseLabel;
    private UILabel _speakUserLabel;
    private UISprite _speakerBGSprite;
    private GameObject _speakInfoObj;
    private GameObject _speakNotObj;

    /// <summary>
    /// Copy of the recording state seen in the last Update; Mic refuses to start while it is true.
    /// </summary>
    private bool _blIsRecording;

    /// <summary>
    /// Per player id, whether to offer the follow button. Ids that are absent default to shown, and
    /// OnAddFollow stores false.
    /// </summary>
    private Dictionary<ulong, bool> _dictFollows;

    private UIPlayTween _addFollowTween;
    void Start()
    {
        _opLogic = new OPLogicBase();
        // Must be set before InitView, whose lookups search under this object.
        _opLogic.m_gameObj = this.gameObject;
        _dictFollows = new Dictionary<ulong, bool>();
        InitView();
    }

    void InitView()
    {
        _startSpeakObj = _opLogic.GetGameObject("Button_Mic");
        _freeObj = _opLogic.GetGameObject("Free");
        _micSprite = _opLogic.GetComponent<UISprite>("Sprite_Mic");
        _speakTimeLabel = _opLogic.GetComponent<UILabel>("Label_MicTime");
        _speakCostObj = _opLogic.GetGameObject("MicCost");
        _notFreeObj = _opLogic.GetGameObject("NotFree");
        _micCostLabel = _opLogic.GetComponent<UILabel>("MicCost");
        _costTween = _opLogic.GetComponent<UIPlayTween>("MicCost");
        _rightVolSlider = _opLogic.GetComponent<UISlider>("GameObj_VolR");
        _leftVolSlider = _opLogic.GetComponent<UISlider>("GameObj_VolL");
        _sliderLabel = _opLogic.GetComponent<UILabel>("Label_Mic");
        _reMicingObj = _opLogic.GetGameObject("ReMicing");
        _addFollowObj = _opLogic.GetGameObject("Attention");
        _openOrCloseObj = _opLogic.GetGameObject("NotMicBtn");
        _openOrCloseLabel = _opLogic.GetComponent<UILabel>("Lable_Btn");
        _speakUserLabel = _opLogic.GetComponent<UILabel>("Label_MicingName");
        _speakerBGSprite = _opLogic.GetComponent<UISprite>("GameObj_MicingBG");
        _speakInfoObj = _opLogic.GetGameObject("GameObj_Micing");
        _speakNotObj = _opLogic.GetGameObject("Sprite_Not");
        // When the follow tween finishes, OnAttentionOver deactivates the object it belongs to.
        _addFollowTween = _addFollowObj.GetComponent<UIPlayTween>();
        _addFollowTween.onFinished.Add(new EventDelegate(OnAttentionOver));
        UIEventListener.Get(_startSpeakObj).onClick = Mic;
        UIEventListener.Get(_addFollowObj).onClick = OnAddFollow;
        UIEventListener.Get(_openOrCloseObj).onClick = OnOpenOrCloseObj;
        // The cost label stays hidden until OnMic reports a positive cost.
        _micCostLabel.gameObject.SetActive(false);
        // Initial visibility follows MicPhoneCenter.isOpenMic; from the first Update on, the
        // battle mode decides instead.
        _startSpeakObj.SetActive(MicPhoneCenter.isOpenMic);
        CheckRecordCost();
    }

    public void OnAttentionOver()
    {
        _addFollowTween.gameObject.SetActive(false);
    }
    private void OnAddFollow(GameObject go)
    {
        // The follow request is sent only when someone is talking (id above zero). On RetCode 0
        // the button is hidden and its tween played.
        if (MicPhoneCenter.instance.TalkingPlayerID > 0)
        {
            NetworkUpdater.instance.HttpAddFollow((usercmd.RetErrorMsg err) =>
            {
                if (err.RetCode == 0)
                {
                    _addFollowObj.SetActive(false);
                    _addFollowTween.Play(true);
                }
            }, MicPhoneCenter.instance.TalkingPlayerID);
        }
        // Stored even when no request was sent or it fails, so the button stays hidden the next
        // time this player talks; with no talker this records id 0.
        _dictFollows[MicPhoneCenter.instance.TalkingPlayerID] = false;
    }

    private void OnOpenOrCloseObj(GameObject go)
    {
        ulong playerId = MicPhoneCenter.instance.TalkingPlayerID;
        // The mute marker's visibility is the toggle state: hidden means mute now, shown means
        // unmute. SpeakBanedDic keeps 1 for muted and 0 for unmuted per player, and Update reads
        // it back when that player talks again.
        if (!_speakNotObj.activeInHierarchy)
        {
            if (MicPhoneCenter.instance.SpeakBanedDic.ContainsKey(playerId))
            {
                MicPhoneCenter.instance.SpeakBanedDic[playerId] = 1;
            }
            else
            {
                MicPhoneCenter.instance.SpeakBanedDic.Add(playerId, 1);
            }
            // Shields the player locally, shows the marker, then notifies the server with the room
            // id; the reply is ignored.
            MicPhoneCenter.instance.ShieldSpeakMic(playerId);
            _speakNotObj.SetActive(true);
            NetworkUpdater.instance.ToBanVoice((usercmd.RetErrorMsg err) =>
            {
            }, playerId, Singleton<BattleDataModel>.Instance.m_uintRoomID);
            if (_openOrCloseLabel != null)
            {
                _openOrCloseLabel.text = LanguageManager.GetLanguage(4432);
            }
        }
        else
        {
            if (MicPhoneCenter.instance.SpeakBanedDic.ContainsKey(playerId))
            {
                MicPhoneCenter.instance.SpeakBanedDic[playerId] = 0;
            }
            else
            {
                MicPhoneCenter.instance.SpeakBanedDic.Add(playerId, 0);
            }
            // Reverse of the mute branch: restore playback locally, hide the marker, notify the
            // server, and ignore the reply.
            MicPhoneCenter.instance.BackShieldSpeakMic(playerId);
            _speakNotObj.SetActive(false);
            NetworkUpdater.instance.ToUnBanVoice((usercmd.RetErrorMsg err) =>
            {
            }, playerId, Singleton<BattleDataModel>.Instance.m_uintRoomID);
            if (_openOrCloseLabel != null)
            {
                _openOrCloseLabel.text = LanguageManager.GetLanguage(4431);
            }
        }
    }

    private void Mic(GameObject go)
    {
        // _blIsRecording reflects the previous frame, so clicks during a recording are ignored.
        if (_blIsRecording)
        {
            return;
        }
        Hero hero = Singleton<PlayerMgr>.Instance.m_hero;
        // A missing, unloaded or dead hero cannot start talking.
        if (hero == null || hero.BHTreeData == null || hero.BHTreeData.m_blIsDead)
        {
            return;
        }

        // With talk switched off in local settings, only a popup (text 1746) is shown and nothing
        // is requested.
        if (!LocalDataManager.IsTalkON)
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg(LanguageManager.GetLanguage(1746), PopType.Common);
        }
        else
        {
            // The server is asked only when this client is neither recording nor hearing someone
            // else; OnMic receives the cost.
            if (!MicPhoneCenter.instance.isRecording && !MicPhoneCenter.instance.isTalking)
            {
                NetworkUpdater.instance.ToSpeak(OnMic);
            }
        }
    }

    public void OnMic(int cost)
    {
        // From now on CheckRecordCost shows the not-free marker instead of free. A cost of 0 shows
        // no deduction.
        Singleton<BattleDataModel>.Instance.m_blIsSpeaked = true;
        if (cost > 0)
        {
            _notFreeObj.SetActive(true);
            // Example: a cost of 5 shows "-5".
            _micCostLabel.text = "-" + cost;
            _costTween.gameObject.SetActive(true);
            _costTween.Play(true);
        }
    }
    void Update()
    {
        // Watching hides the talk button and any other mode shows it; the setter is called only
        // when the state differs.
        if (Singleton<BattleDataModel>.Instance.m_intBattleMode == BattleType.WATCHING)
        {
            if (_startSpeakObj.activeInHierarchy)
            {
                _startSpeakObj.SetActive(false);
            }
        }
        else
        {
            if (!_startSpeakObj.activeInHierarchy)
            {
                _startSpeakObj.SetActive(true);
            }
        }
        bool blIsRecording = false;
        bool blIsLiving = false;
        float fltTime = 0f;
        float fltRecordVolume = 0f;
        bool blIsOpen = LocalDataManager.IsTalkON;
        bool blIsTalking = MicPhoneCenter.instance.isTalking;
        // Recording, time and volume come from the plugin recorder when that path is enabled,
        // otherwise from MicPhoneCenter. Talking state always comes from MicPhoneCenter.
        if (MicPhoneCenterPlugins.isUsePluginsAudio)
        {
            blIsRecording = MicPhoneCenterPlugins.instance.isRecording;
            fltTime = MicPhoneCenterPlugins.instance.leftTime;
            fltRecordVolume = MicPhoneCenterPlugins.instance.RecordVolume;
            blIsLiving = MicPhoneCenterPlugins.instance.isLiving;
        }
        else
        {
            blIsRecording = MicPhoneCenter.instance.isRecording;
            fltTime = MicPhoneCenter.instance.leftTime;
            fltRecordVolume = MicPhoneCenter.instance.RecordVolume;
            blIsLiving = MicPhoneCenter.instance.isLiving;
        }
        if (blIsRecording)
        {
            if (!_speakTimeLabel.gameObject.activeInHierarchy)
            {
                _speakTimeLabel.gameObject.SetActive(true);
            }
            // Countdown is truncated to whole seconds: 4.9 shows 4.
            _speakTimeLabel.text = ((int)fltTime).ToString();
            if (!_rightVolSlider.gameObject.activeInHierarchy)
            {
                _rightVolSlider.gameObject.SetActive(true);
            }
            // Both bars ease toward the volume with t = deltaTime*30. At 60 fps t is 0.5, so each
            // frame closes half the gap; at 30 fps or slower t reaches 1 and the bar jumps
            // straight there, since Lerp clamps t.
            _rightVolSlider.value = Mathf.Lerp(_rightVolSlider.value, fltRecordVolume, Time.deltaTime * 30f);
            if (!_leftVolSlider.gameObject.activeInHierarchy)
            {
                _leftVolSlider.gameObject.SetActive(true);
            }
            if (!_reMicingObj.activeInHierarchy)
            {
                _reMicingObj.SetActive(true);
            }
            if (!_sliderLabel.gameObject.activeInHierarchy)
            {
                _sliderLabel.gameObject.SetActive(true);
            }

            _leftVolSlider.value = Mathf.Lerp(_leftVolSlider.value, fltRecordVolume, Time.deltaTime * 30f);

            // Label shows text 731 followed by the countdown in parentheses, for example "(4)"
            // appended.
            _sliderLabel.text = LanguageManager.GetLanguage("731") + string.Format("({0})", _speakTimeLabel.text);
            // The free or not-free marker is hidden for as long as recording lasts.
            HideRecordCost();
            _blIsRecording = true;
            if (_micSprite.gameObject.activeInHierarchy)
            {
                _micSprite.gameObject.SetActive(false);
            }
            // The local hero shows a speaking indicator while recording.
            if (Singleton<PlayerMgr>.Instance.m_hero != null)
            {
                Singleton<PlayerMgr>.Instance.m_hero.ShowSpeakStatu(true);
            }
        }
        else
        {
            if (!_micSprite.gameObject.activeInHierarchy)
            {
                _micSprite.gameObject.SetActive(true);
            }
            // Gray when someone else is talking or talk is off, green when the user can start
            // talking.
            _micSprite.color = (blIsTalking || !blIsOpen) ? Color.gray : Color.green;
            if (_speakTimeLabel.gameObject.activeInHierarchy)
            {
                _speakTimeLabel.gameObject.SetActive(false);
            }
            // Restores the free or not-free marker once recording has ended.
            CheckRecordCost();
            if (_rightVolSlider.gameObject.activeInHierarchy)
            {
                _rightVolSlider.gameObject.SetActive(false);
            }
            if (_leftVolSlider.gameObject.activeInHierarchy)
            {
                _leftVolSlider.gameObject.SetActive(false);
            }
            if (_reMicingObj.activeInHierarchy)
            {
                _reMicingObj.SetActive(false);
            }
            if (_sliderLabel.gameObject.activeInHierarchy)
            {
                _sliderLabel.gameObject.SetActive(false);
            }
            _blIsRecording = false;
            if (Singleton<PlayerMgr>.Instance.m_hero != null)
            {
                Singleton<PlayerMgr>.Instance.m_hero.ShowSpeakStatu(false);
            }
        }

        // The banner is set up once, on the first frame talking is seen while it is still
        // inactive, and torn down once when talking stops.
        if (MicPhoneCenter.instance.isTalking)
        {
            if (!_speakInfoObj.activeInHierarchy)
            {
                _speakInfoObj.SetActive(true);
                _speakUserLabel.text = MicPhoneCenter.instance.TalkingPlayerName;
                _speakUserLabel.gameObject.SetActive(false);
                _speakUserLabel.gameObject.SetActive(true);
                bool blIsFollow = true;
                // Players with no entry are offered the follow button.
                if (_dictFollows.ContainsKey(MicPhoneCenter.instance.TalkingPlayerID))
                {
                    blIsFollow = _dictFollows[MicPhoneCenter.instance.TalkingPlayerID];
                }
                _addFollowObj.SetActive(blIsFollow);
                Player player = Singleton<PlayerMgr>.Instance.GetPlayerWithUID(MicPhoneCenter.instance.TalkingPlayerID);
                if (player != null)
                {
                    player.ShowSpeakStatu(true);
                }
                if (_addFollowObj.activeInHierarchy)
                {
                    // When offered, the follow button's tweens are rewound to their start and the
                    // object is cycled off and on.
                    ResetTween(_addFollowObj.GetComponentsInChildren<UITweener>(true));
                    _addFollowObj.SetActive(false);
                    _addFollowObj.SetActive(true);
                }
                // In this mode a per-player entry in SpeakBanedDic wins; without one, the global
                // IsBaned value decides. In both, 1 means muted.
                if (MicPhoneCenterPlugins.isUseNoMicNew)
                {
                    if (MicPhoneCenter.instance.SpeakBanedDic.ContainsKey(MicPhoneCenter.instance.TalkingPlayerID))
                    {
                        int banState = MicPhoneCenter.instance.SpeakBanedDic[MicPhoneCenter.instance.TalkingPlayerID];
                        if (banState == 1)
                        {
                            _speakNotObj.SetActive(true);
                            if (_openOrCloseLabel != null)
                            {
                                _openOrCloseLabel.text = LanguageManager.GetLanguage(4432);
                            }
                        }
                        else
                        {
                            _speakNotObj.SetActive(false);
                            if (_openOrCloseLabel != null)
                            {
                                _openOrCloseLabel.text = LanguageManager.GetLanguage(4431);
                            }
                        }
                    }
                    else if (MicPhoneCenter.instance.IsBaned == 1)
                    {
                        _speakNotObj.SetActive(true);
                        if (_openOrCloseLabel != null)
                        {
                            _openOrCloseLabel.text = LanguageManager.GetLanguage(4432);
                        }
                    }
                    else
                    {
                        _speakNotObj.SetActive(false);
                        if (_openOrCloseLabel != null)
                        {
                            _openOrCloseLabel.text = LanguageManager.GetLanguage(4431);
                        }
                    }
                    // The mute button sits after the name label: 70 units past its width when
                    // follow is shown, 35 otherwise. A name width of 120 gives x = 190 or 155.
                    if (_addFollowObj != null && _addFollowObj.activeInHierarchy)
                    {
                        _openOrCloseObj.transform.localPosition = new Vector3(_speakUserLabel.width + 70, 0, 0);
                    }
                    else
                    {
                        _openOrCloseObj.transform.localPosition = new Vector3(_speakUserLabel.width + 35, 0, 0);
                    }
                }
                else
                {
                    // Otherwise the mute marker shows only if the talker is in NoSpeakList.
                    if (MicPhoneCenter.instance.NoSpeakList.IndexOf(MicPhoneCenter.instance.TalkingPlayerID) != -1)
                    {
                        _speakNotObj.SetActive(true);
                    }
                    else
                    {
                        _speakNotObj.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Clears the speaking indicator of the player with the current TalkingPlayerID.
            if (_speakInfoObj.activeInHierarchy)
            {
                _speakInfoObj.SetActive(false);
                _speakUserLabel.text = string.Empty;
                Player player = Singleton<PlayerMgr>.Instance.GetPlayerWithUID(MicPhoneCenter.instance.TalkingPlayerID);
                if (player != null)
                {
                    player.ShowSpeakStatu(false);
                }
            }
        }
    }

    public static void ResetTween(UITweener[] mTweens)
    {
        // A null or empty array does nothing; otherwise every tween is reset to its start values.
        if (mTweens == null)
        {
            return;
        }
        if (mTweens.Length == 0)
        {
            return;
        }
        for (int i = 0, imax = mTweens.Length; i < imax; ++i)
        {
            UITweener tween = mTweens[i];
            tween.ResetToBeginning();
        }
    }

    private void CheckRecordCost()
    {
        // Outside TEAM battles, "free" shows until the player has spoken, then "not free"; each
        // object is toggled only if its state differs. TEAM battles hide both markers.
        if (Singleton<BattleDataModel>.Instance.m_intBattleMode != BattleType.TEAM)
        {
            bool blIsFree = !Singleton<BattleDataModel>.Instance.m_blIsSpeaked;
            if (_freeObj.activeInHierarchy != blIsFree)
            {
                _freeObj.SetActive(blIsFree);
            }
            if (_notFreeObj.activeInHierarchy == blIsFree)
            {
                _notFreeObj.SetActive(!blIsFree);
            }
        }
        else
        {
            HideRecordCost();
        }
    }

    private void HideRecordCost()
    {
        // Each marker is deactivated only when it is currently active.
        if (_notFreeObj.activeInHierarchy)
        {
            _notFreeObj.SetActive(false);
        }
        if (_freeObj.activeInHierarchy)
        {
            _freeObj.SetActive(false);
        }
    }
}
