/*
 * Loads a notice document from configured addresses, caches it in PlayerPrefs and decides which
 * notice text the notice panel shows. NoticeSetUp reads the notice level and base address from
 * GameConfig, then starts the LoadingNotice coroutine on MainEntry. That coroutine fetches a
 * version file and the language-specific XML and parses the result into NoticeConfig. Its callback
 * picks the texts and sets m_curStep, which NoticePanel reads to choose a title and body. The
 * regular notice is shown only when its MD5 differs from the stored hash, so a given text appears
 * once.
 */
using System;
using System.Collections;
using UnityEngine;

public class NoticeDataMgr : Singleton<NoticeDataMgr>
{
    public int NoticeLevel;

    public string NoticeUrl
    {
        get
        {
            // Milliseconds since 1970-1-1, parsed as local time. They are added as a query string
            // so each request address differs and a cached response for an earlier address is not
            // reused.
            string ts = (DateTime.Now - DateTime.Parse("1970-1-1")).TotalMilliseconds.ToString();
            // Returns empty when no base address is configured, so CheckNotice's length test skips
            // loading.
            return _noticeUrl.Length > 0 ? _noticeUrl + "?" + ts : string.Empty;
        }
    }

    public string NoticeVersionUrl
    {
        get
        {
            string ts = (DateTime.Now - DateTime.Parse("1970-1-1")).TotalMilliseconds.ToString();
            // Unlike NoticeUrl, there is no empty check, so an empty base address still yields
            // just "?" plus the timestamp.
            return _noticeVersionUrl + "?" + ts;
        }
    }

    /// <summary>
    /// Step that NoticePanel reads: 0 means nothing to show, 1 means the first notice and 2 means
    /// the regular notice.
    /// </summary>
    public int m_curStep = 1;
    public string NoticText = string.Empty;
    public string FirstNoticText = string.Empty;
    private string _noticeUrl = string.Empty;
    private string _noticeVersionUrl = string.Empty;

    #region Private Method
    /// <summary>
    /// Both addresses come from the NoticeUrl_ANDROID entry, and only if NoticeLevel exists. For
    /// example, base "B" gives "B/Version.txt" and "B/" plus the current language plus ".xml".
    /// int.Parse throws if the level text is not numeric.
    /// </summary>
    private void InitNoticeUrl()
    {
        NoticeLevel = 0;
        _noticeUrl = string.Empty;
        if (GameConfig.Get("NoticeLevel") != null)
        {
            NoticeLevel = int.Parse(GameConfig.Get("NoticeLevel").Config);
            if (GameConfig.Get("NoticeUrl_ANDROID") != null)
            {
                _noticeVersionUrl = GameConfig.Get("NoticeUrl_ANDROID").Config + "/Version.txt";
                _noticeUrl = GameConfig.Get("NoticeUrl_ANDROID").Config + "/" + LanguageManager.currLanguage.ToString() + ".xml";
            }
        }
    }

    private void CheckNotice()
    {
        // Loads only when the level is positive and an address exists. It passes force=false, so
        // the version check and the cached XML are used.
        if (NoticeLevel > 0 && NoticeUrl.Length > 0)
        {
            MainEntry.Instance.StartCoroutine(LoadingNotice(false, () =>
            {
                string md5 = null;
                NoticText = string.Empty;
                FirstNoticText = string.Empty;
                m_curStep = 0;

                // Index 0 is the regular notice. It is skipped on a first game, and its MD5 is
                // compared with the stored hash so an unchanged text is not shown again.
                if (NoticeConfig.GetText(0) != null && NoticeConfig.GetText(0).Length > 0 && !LocalDataManager.IsFirstGame)
                {
                    md5 = SecretInfo.ToMd5(NoticeConfig.GetText(0));
                    if (!PlayerPrefs.GetString("NoticeMd5", string.Empty).Equals(md5))
                    {
                        NoticText = NoticeConfig.GetText(0);
                        // Turns escaped "\n" sequences from the XML into real line breaks.
                        NoticText = Singleton<NoticeDataMgr>.Instance.NoticText.Replace("\\n", "\n");
                        m_curStep = 2;
                        if (md5 != null)
                            PlayerPrefs.SetString("NoticeMd5", md5);
                    }
                }

                // Index 1 is the first notice. It overrides the step to 1 even when a regular
                // notice was found. NoticePanel then shows it first and moves on to the regular
                // notice when it is closed.
                if (NoticeConfig.GetText(1) != null && NoticeConfig.GetText(1).Length > 0)
                {
                    FirstNoticText = NoticeConfig.GetText(1);
                    FirstNoticText = Singleton<NoticeDataMgr>.Instance.FirstNoticText.Replace("\\n", "\n");
                    m_curStep = 1;
                }

                // A step still at 0 means neither text qualified, so no panel opens.
                if (m_curStep > 0)
                    Singleton<UIManager>.Instance.ShowUI(GamePanelResName.Notice, null);

            }));
        }
    }

    #endregion

    #region Public Method
    /// <summary>
    /// With force=true, the XML is fetched directly, with no version check and no caching.
    /// Otherwise the cached XML is reused while the version matches. ok runs only after non-empty
    /// text has been parsed.
    /// </summary>
    public IEnumerator LoadingNotice(bool force, Action ok = null)
    {
        string version = string.Empty;
        string text = string.Empty;
        string error = null;
        WWW www;
        if (!force)
        {
            www = new WWW(NoticeVersionUrl);
            yield return www;
            if (www.error == null && !string.IsNullOrEmpty(www.text))
                version = www.text;

            // An empty version (failed fetch) always forces a download, and stores the empty value
            // with it, so the next call downloads again.
            if (version.Length == 0 || !version.Equals(PlayerPrefs.GetString("NoticeVersion", string.Empty)))
            {
                // The version is saved only with the XML it belongs to. If that download fails, the
                // next call still sees a new version and downloads again.
                www = new WWW(Singleton<NoticeDataMgr>.Instance.NoticeUrl);
                yield return www;
                if (www.error == null && !string.IsNullOrEmpty(www.text))
                {
                    text = www.text;
                    // The XML is stored Base64-encoded and decoded by the cached branch below.
                    PlayerPrefs.SetString("NoticeXml", SecretInfo.ToBase64(text));
                    PlayerPrefs.SetString("NoticeVersion", version);

                }
            }
            else
                text = SecretInfo.FromBase64(PlayerPrefs.GetString("NoticeXml", string.Empty));
        }
        else
        {
            www = new WWW(Singleton<NoticeDataMgr>.Instance.NoticeUrl);
            yield return www;
            // Only the forced path records the error, so a failed forced download is never parsed.
            error = www.error;
            text = www.text;
        }

        // In the non-forced path, error stays null. A failed download leaves text empty, so
        // nothing is parsed and ok is not called.
        if (error == null && !string.IsNullOrEmpty(text))
        {
            NoticeConfig.Parse(text);
            if (ok != null)
                ok();
        }
    }

    /// <summary>
    /// The order matters: CheckNotice depends on the level and addresses that InitNoticeUrl sets.
    /// </summary>
    public void NoticeSetUp()
    {
        InitNoticeUrl();
        CheckNotice();
    }

    #endregion
}
