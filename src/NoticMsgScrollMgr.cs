/*
 * Shows a scrolling notice banner. The banner is made from the ScrollMsg prefab the first time
 * instance is read, and it is added to the UI root. Open sets an end time LastTm seconds ahead and
 * shows the countdown and title. When a notice URL is set, Open also loads the text in a coroutine
 * and then places the text at the start x. Update moves the text left by 50 units per second and
 * sends it back to the start once it passes the left limit. Update also refreshes the countdown
 * about once a second, and when the time runs out it destroys the banner and clears the static
 * field.
 */
using UnityEngine;
using usercmd;
using System;

	
public class NoticMsgScrollMgr : MonoBehaviour
{
    public static NoticMsgScrollMgr instance
    {
        get
        {
            if (minstance == null)
            {
                GameObject ps = Singleton<GameResMgr>.Instance.GetUIPrefabByName(GamePanelResName.ScrollMsg, false);
                GameObject go = GameObject.Instantiate(ps);
                minstance = go.GetComponent<NoticMsgScrollMgr>();
                if (minstance == null)
                {
                    // If the prefab has no NoticMsgScrollMgr component, one is added to the copy.
                    minstance = go.AddComponent<NoticMsgScrollMgr>();
                }
                Singleton<UIManager>.Instance.AddChild(go);
            }
            return minstance;
        }
    }
    static NoticMsgScrollMgr minstance;

    public UILabel Title;
    public UILabel TimeLable;

    public UILabel Text;
    public Transform TextTF;


    float width=1000;
    /// <summary>
    /// start is the local x where the text begins, and end is the x its right part must pass before
    /// the text restarts.
    /// </summary>
    float start = 1085;
    float end=84;

    float rend;

    DateTime OverTime;
    float lasttime;

    // Use this for initialization
    void Awake()
    {

        Title = transform.Find("Root/Title").GetComponent<UILabel>();
        TimeLable = transform.Find("Root/Time").GetComponent<UILabel>();
        Text = transform.Find("Root/Time/ScrollView/Text").GetComponent<UILabel>();
        TextTF = Text.transform;
        Text.text = string.Empty;
    }
    /// <summary>
    /// 打开面板
    /// </summary>
    public void Open(RetSendNotice notice)
    {
        // The end time is an absolute clock time; Update counts down against DateTime.Now.
        OverTime = DateTime.Now.AddSeconds(notice.LastTm);
        TimeLable.text = QQMath.GetDefualtTime((int)notice.LastTm);
        Title.text = LanguageManager.GetLanguage("1680");//公告：
        if (Singleton<NoticeDataMgr>.Instance.NoticeUrl.Length > 0)
            StartCoroutine(Singleton<NoticeDataMgr>.Instance.LoadingNotice(true, delegate() {
                Text.text = NoticeConfig.GetText(2);
                TextTF.localPosition = Vector3.right * start;
                // The limit depends on the text width. For example, a width of 600 gives 84 − 600
                // = −516, so the text travels from 1085 to −516, 1601 units, which takes about 32
                // s at 50 per second.
                rend = end - Text.width;
            }));
    }


    public void Update()
    {
        // Awake empties the text, so nothing scrolls until the coroutine has filled it.
        if (Text.text.Length > 0)
        {
            TextTF.localPosition -= Vector3.right * 50 * Time.deltaTime;
            if (TextTF.localPosition.x < rend)
                TextTF.localPosition = Vector3.right * start;
        }
        // lasttime starts at 0, so the first check runs as soon as Time.time is past 1 s.
        if (Time.time - lasttime > 1)
        {
            lasttime = Time.time;
            // The cast truncates the remaining time; for example, 2.7 s becomes 2.
            int lastTime= (int)(OverTime - DateTime.Now).TotalSeconds;
            TimeLable.text = QQMath.GetDefualtTime(lastTime);
            if (lastTime <= 0)
            {
                Destroy(this.gameObject);
                // Clearing the static field lets the next read of instance build a new banner.
                minstance = null;
            }
        }

    }
}
