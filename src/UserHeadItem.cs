/*
 * Head icon button that shows the texture named by a role id and opens the SelectCarrer panel when
 * clicked.
 */
using UnityEngine;

public class UserHeadItem
{
    private UITexture _roleIcon;
    private uint _currCarrerID;

    public UserHeadItem(GameObject obj)
    {
        Transform trans = obj.transform;
        _roleIcon = trans.Find("Texture_roles").GetComponent<UITexture>();
        UIEventListener.Get(obj).onClick = OnOpenRoleSelecterPanel;
    }

    public void RefreshRoleIcon(uint carrerID)
    {
        if (_currCarrerID == carrerID)
            return;
        // The texture name is the id as text, the same naming that CarrerItem uses for role tiles.
        _roleIcon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(carrerID.ToString());
    }

    private void OnOpenRoleSelecterPanel(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.SelectCarrer);
    }
}
