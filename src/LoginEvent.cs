/// <summary>
/// Login-related event keyed by the string constants below, with an integer m_carrer payload that
/// the sender fills in.
/// </summary>
public class LoginEvent : BaseEvent
{
	public LoginEvent(string type) : base(type) { }

    #region event name defines
    public static string CHANGE_CARRER = "changeCarrer";

    public static string SVR_IDANDACCOUNT_BACK = "svrIDAndAccountBack";

    public static string RELATION_NUMCHANGE = "relationNumChange";
    #endregion

    public int m_carrer { get; set; }
}
