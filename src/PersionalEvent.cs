/// <summary>
/// Note event keyed by the constants below, carrying a message id string and a RecentMessage
/// payload.
/// </summary>
public class PersionalEvent : BaseEvent
{
    public PersionalEvent(string type) : base(type) { }

    #region event name defines
    public static string NOTE_REPLY = "noteReply";

    public static string NOTE_DEL = "noteDel";
    #endregion

    public string m_strMid { get; set; }

    public usercmd.RecentMessage m_msgData { get; set; }
}
