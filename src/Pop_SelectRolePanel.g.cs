using UnityEngine;


public class Pop_SelectRolePanel : UIbase
{

	public UIGrid Grid_Role;
	public GameObject RoleCarrerItem;

	public override void Init()
	{
		if(this.m_gameobj == null)
		{
			this.m_gameobj = this._OPLogicBase.m_gameObj;
		}
		this.Grid_Role = this._OPLogicBase.GetGameObject("Grid_Role").GetComponent<UIGrid>();
		this.RoleCarrerItem = this._OPLogicBase.GetGameObject("RoleCarrerItem");
	}
}
