/*
 * Handles the login reply. It saves ID and account to LocalDataManager, moves a pending password
 * into storage and picks a random career with its first two skills on first login. It then records
 * the account in the saved list, connects to the team server, saves PlayerPrefs and dispatches
 * SVR_IDANDACCOUNT_BACK. The Logo variant also shows error tips and then requests relation status.
 */
using cs;
using UnityEngine;
using usercmd;

public class PlayerHandle : Singleton<PlayerHandle>
{
    public void OnRecordIDAndAccount(RetLoginMsg msg, RetErrorMsg err)
    {
        // Returns early only when there is an error and no message.
        if (err != null && msg == null)
		{
			Debuger.Log(err.RetCode);
            return;
        }
        
        LocalDataManager.ID = msg.Id;
        LocalDataManager.PlayerAccount = msg.Account;

        // The pending login password is copied only when non-empty, and both pending fields are
        // cleared after copying.
        if (NetworkUpdater.LogoPassword.Length > 0)
		{
			LocalDataManager.PlayerPassword = NetworkUpdater.LogoPassword;
			NetworkUpdater.LogoAccount = string.Empty;
			NetworkUpdater.LogoPassword = string.Empty;
        }
		
        if (LocalDataManager.CarrerId == 0)
        {
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so any of the
            // five IDs can be picked.
            int[] carrerIds = new int[]{101,201,301,401,501};
            int idx = UnityEngine.Random.Range(0, carrerIds.Length);
            int carrerId =  carrerIds[idx];
            LocalDataManager.CarrerId = carrerId;
            var config = ConfigManager.Instance.GetRoleConfig(LocalDataManager.CarrerId);
            // A missing config or fewer than two '|' separated skills returns from the whole
            // method: the chosen career stays, but AddAccount, the team connection, the save and
            // the event are skipped.
            if (config == null || string.IsNullOrEmpty(config.Skills))
            {
                return;
            }
            var skillList = config.Skills.Split('|');
            if (skillList.Length < 2)
            {
                return;
            }
            LocalDataManager.Skill1 = int.Parse(skillList[0]);
            LocalDataManager.Skill2 = int.Parse(skillList[1]);
        }
		
        // Runs after PlayerPassword is updated, so the saved-account entry holds the new password.
        LocalDataManager.AddAccount(msg.Id.ToString(), LocalDataManager.PlayerAccount,LocalDataManager.PlayerPassword);
        NetworkUpdater.instance.ConnectTeamSever();
        // This one save also persists ID, account and password, whose setters do not call Save
        // themselves.
        PlayerPrefs.Save();
		EventDispatcher.Instance.DispatchEvent(new LoginEvent(LoginEvent.SVR_IDANDACCOUNT_BACK));
    }

    public void OnRecordIDAndAccountLogo(RetLoginMsg msg, RetErrorMsg err)
    {
		if (err != null && msg == null) {
			NetworkUpdater.ErrCodeTips (err.RetCode,err);
			return;
        }

		OnRecordIDAndAccount (msg, err);
        RelationDataModel.Instance.ReqRelationStatu(null);
    }


}
