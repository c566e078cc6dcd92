/*
 * Base class for the login panel. Its Init looks up by name the buttons, the account input and the
 * server label. LoginPanel calls this from its own Init before it reads Input_account and the
 * server popup.
 */
using UnityEngine;

/// <summary>
/// 不要修改此文件
/// </summary>
public class Pop_LoginPanel : UIbase
{
	public GameObject Button_Land;
	public GameObject Button_account;
	public UIInput Input_account;
	public GameObject Button_Random;
	public GameObject Button_SelectServerPopupList;
	public UILabel Label_Server;
	public GameObject Button_UserInfo;
	public override void Init()
	{
		if (m_gameobj == null)
		{
			// An object that is already set is kept; only a missing one is taken from
			// _OPLogicBase.
			m_gameobj = _OPLogicBase.m_gameObj;
		}
		Button_Land = _OPLogicBase.GetGameObject("Button_Land");
		Button_account = _OPLogicBase.GetGameObject("Button_account");
		// GetComponent gives null if "Input_account" has no UIInput, and LoginPanel reads its
		// value right after.
		Input_account = _OPLogicBase.GetGameObject("Input_account").GetComponent<UIInput>();
		Button_Random = _OPLogicBase.GetGameObject("Button_Random");
		Button_SelectServerPopupList = _OPLogicBase.GetGameObject("Button_SelectServerPopupList");
		Label_Server = _OPLogicBase.GetGameObject("Label_Server").GetComponent<UILabel>();
		Button_UserInfo = _OPLogicBase.GetGameObject("Button_UserInfo");
	}
}
