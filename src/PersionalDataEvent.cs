/// <summary>
/// Event for personal data changes, keyed by the string constants below and carrying no payload
/// beyond the base type and target.
/// </summary>
public class PersionalDataEvent : BaseEvent
{
    public PersionalDataEvent(string type) : base(type) { }

    #region event name defines
    public static string USER_DETAIL_INFO_CHANGE = "userDetailInfoChange";

    public static string USER_MATH_LIST_CHANGE = "userMathInfoListChange";

    public static string USER_CHANGE_CARRER = "userChangeCarrer";

    public static string USER_TAB_CHANGE = "userTabChange";
    #endregion
}
