/*
 * Builds one account-modify view from the Pop_UpdateUserPanel prefab on the first request, then
 * reuses it and passes the step to Show on every call.
 */
using UnityEngine;
using usercmd;


public class AccountModifyMgr : Singleton<AccountModifyMgr>
{
    private AccountModifyView _accountModifyView = null;

    public void ShowAccountModifyView(int step = 0)
    {
        if (_accountModifyView == null)
        {
            _accountModifyView = new AccountModifyView();
            GameObject go = Singleton<GameResMgr>.Instance.GetUIPrefabByName("Pop_UpdateUserPanel",false);
            _accountModifyView.SetDisplayObject(go);
        }

        _accountModifyView.Show(step);
    }
}
