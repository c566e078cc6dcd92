/// <summary>
/// Team event with two string type keys and no extra payload.
/// </summary>
public class TeamEvent : BaseEvent
{
    public TeamEvent(string type) : base(type) { }

    public static string INVITED_MEMBER_CHANGE = "inviteMemberChange";

    public static string ONLINE_FRIEND_CHANGE = "onlineFriendChange";
}
