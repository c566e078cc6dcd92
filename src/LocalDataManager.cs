/*
 * Wraps PlayerPrefs for login and profile settings, with static fields caching the values. Init
 * must run first: it loads each stored key into its field, which the getters return afterward.
 * Setters write both the field and the PlayerPrefs key; some call PlayerPrefs.Save at once, while
 * others rely on a later save such as the one PlayerHandle makes. The class also keeps a
 * saved-account list as one escaped string of "id,account,pass" entries joined by ':', plus the
 * voice chat switches.
 */
using System;
using System.Text;
using UnityEngine;
using System.Timers;
using usercmd;

public class LocalDataManager
{
    const string IDKey = "ID";
    const string PlayerNameKey = "PlayerName";
	const string PlayerAccountKey = "PlayerAccount";
    const string PlayerAccountListKey = "PlayerAccountList";
    const string PasswordKey = "Password";
    const string ServerName = "Server";
    const string Carrer_Id = "carrerId";
    const string Skill_1 = "skill1";
    const string Skill_2 = "skill2";
    const string UserIconKey = "userIcon";
    static int _skill1 = 0;
    static int _skill2 = 0;
    public static int Skill1
    {
        get { return _skill1; }
        set
        {
            _skill1 = value;
            PlayerPrefs.SetInt(Skill_1, _skill1);
        }
    }
    public static int Skill2
    {
        get { return _skill2; }
        set
        {
            _skill2 = value;
            PlayerPrefs.SetInt(Skill_2, _skill2);
        }
    }

    /// <summary>
    /// Checks only whether a name has ever been saved; the generated name from Init is not saved,
    /// so it does not count until PlayerName is set.
    /// </summary>
    public static bool IsFirstGame
    {
        get
        {
            return !PlayerPrefs.HasKey(PlayerNameKey);
        }
    }

    static int server = 0;

    public static int Server
    {
        get { return server; }
        set
        {
            server = value;
            PlayerPrefs.SetInt(ServerName, server);
        }
    }

    static ulong id = 0;

    /// <summary>
    /// Stored as a string because PlayerPrefs has no 64-bit integer type; Init parses it back with
    /// ulong.Parse.
    /// </summary>
    public static ulong ID
    {
        get { return id; }
        set
        {
            id = value;
            PlayerPrefs.SetString(IDKey, id.ToString());
        }
    }
    static int carrerId = 0;

    /// <summary>
    /// 0 means no career chosen yet; PlayerHandle picks a random one in that case.
    /// </summary>
    public static int CarrerId
    {
        get { return carrerId; }
        set
        {
            carrerId = value;
            PlayerPrefs.SetInt(Carrer_Id, carrerId);
            PlayerPrefs.Save();
        }
    }
    static int _userIcon = 0;
    public static int UserIcon
    {
        get
        {
            return _userIcon;
        }
        set
        {
            _userIcon = value;
            PlayerPrefs.SetInt(UserIconKey, _userIcon);
            PlayerPrefs.Save();
        }
    }
    static string playerName;

    public static string PlayerName
    {
        get { return playerName; }
        set
        {
            // Null or empty values are ignored, so this setter cannot clear the stored name.
            if (!string.IsNullOrEmpty(value))
            {
                playerName = value;
                PlayerPrefs.SetString(PlayerNameKey, playerName);
                PlayerPrefs.Save();
            }
        }
    }

    
    static string playerAccount = string.Empty;
    public static string PlayerAccount
    {
        get { return playerAccount; }
        set
        {
            playerAccount = value;
            PlayerPrefs.SetString(PlayerAccountKey, playerAccount);
            PlayerPrefs.Save();
        }
    }

    public static string[] GetAccountList()
    {
        // Example: the stored value "1,a,x:2,b,y" yields two entries; nothing stored yields an
        // empty array.
        string data = Uri.UnescapeDataString(PlayerPrefs.GetString(PlayerAccountListKey, string.Empty));
        if (data.Length == 0)
        {
            return new string[0];
        }
        return data.Split(':');
    }

    /// <summary>
    /// Inserts the entry, or replaces the existing entry for the same id; an empty account is
    /// ignored.
    /// </summary>
    public static void AddAccount(string id, string account,string pass)
    {
        if(string.IsNullOrEmpty(account)){ 
            return;
        }

		string accountData = accountBuild(id, account,pass);
        string judge = id + ',';
        string data = Uri.UnescapeDataString(PlayerPrefs.GetString(PlayerAccountListKey, string.Empty));
        // Putting ':' in front of both strings makes the match start at an entry boundary, so id
        // 12 does not match an entry that begins "112,".
        if (!(':' + data).Contains(':' + judge))
        {
            if (data.Length > 0)
            {
                PlayerPrefs.SetString(PlayerAccountListKey, Uri.EscapeDataString(data + ':' + accountData));
            }
            else
            {
                PlayerPrefs.SetString(PlayerAccountListKey, Uri.EscapeDataString(accountData));
            }
        }
        else
        {
            // Replaces the first entry that starts with the id, updating its account and password,
            // and writes the whole list back.
            string[] accountList = data.Split(':');
            foreach (var item in accountList)
            {
                if (item.StartsWith(judge))
                {
					accountList[Array.IndexOf(accountList, item)] = accountData;
					PlayerPrefs.SetString(PlayerAccountListKey, Uri.EscapeDataString(string.Join(":", accountList)));
					break;
                }
            }
        }
    }

	static string accountBuild(string id, string account,string pass) { return id + ',' + account + ',' + pass; }

    /// <summary>
    /// Needs all three values and never removes the currently logged-in ID; a non-numeric id makes
    /// ulong.Parse throw. Only an entry whose id, account and password all match exactly is
    /// removed.
    /// </summary>
    public static void DeletAccouont(string id, string account,string pass)
    {
        if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(account) || string.IsNullOrEmpty(pass))
            return;
        ulong li = ulong.Parse(id);
        if (li == ID)
            return;

		string accountData = accountBuild(id, account,pass);
        string judge = id + ',';

        string data = Uri.UnescapeDataString(PlayerPrefs.GetString(PlayerAccountListKey, string.Empty));
        if (data.Contains(judge))
        {
            // A later entry is removed together with its leading separator. The first entry has
            // none, so the ':' left in front of the next entry is trimmed: deleting 1 from
            // "1,a,x:2,b,y" leaves "2,b,y".
            if (data.Contains(":" + accountData))
                data = data.Replace(":" + accountData, string.Empty);
            else
                data = data.Replace(accountData, string.Empty).TrimStart(':');
            PlayerPrefs.SetString(PlayerAccountListKey, Uri.EscapeDataString(data));
        }
    }

    static string playerpassword;
    public static string PlayerPassword
    {
        get { return playerpassword; }
        set {
            playerpassword = value;
            PlayerPrefs.SetString(PasswordKey, playerpassword);
        }
    }

    public static bool isReqFriend
    {
        get
        {
            // Read straight from PlayerPrefs on every access; RelationDataModel uses it to choose
            // between the friend list and the follow list.
            return PlayerPrefs.GetInt("isReqFriend", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("isReqFriend", value ? 1 : 0);
        }
    }

    public static void AddFirstPassword(string value)
    {
        // The key includes the current ID, so ID must be set before calling this.
        PlayerPrefs.SetString("password:" + ID, value);
    }

    public static bool isFirstPassword(string value)
    {
        // True only when a value is stored for the current ID and equals the argument.
        if (PlayerPrefs.HasKey("password:" + ID))
        {
            string str = PlayerPrefs.GetString("password:" + ID);
            if (str == value)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public static bool IOSMicModel
    {
        // Defaults to on (1) when the key has never been set.
        get { return PlayerPrefs.GetInt("IOSMicModel",1) > 0 ? true : false; }
        set { PlayerPrefs.SetInt("IOSMicModel", value ? 1 : 0); }
    }

	public const string TalkKey = "TalkON";
	private static bool istalkon = true;
	public static bool IsTalkON
	{
		get { return istalkon; }
		set {
			Debuger.Log("Set IsTalkON: " + value);
			PlayerPrefs.SetInt(TalkKey, value ? 1 : 0);
			istalkon = value;
		}
	}

	public static void InitTalk(){
		// Talk is on when the stored value is 1, which is also the default, or when it is 2 and
		// the device is on a local area network. The IsTalkON setter itself only writes 0 or 1.
		istalkon = ((GetTalk() == 1) || (GetTalk() == 2 && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork));
	}

	public static int GetTalk(){
		return PlayerPrefs.GetInt(TalkKey, 1);
	}

	public static void Init()
    {
			id = ulong.Parse(PlayerPrefs.GetString (IDKey, "0"));
			playerAccount = PlayerPrefs.GetString (PlayerAccountKey, string.Empty);
			playerpassword = PlayerPrefs.GetString (PasswordKey, string.Empty);
			playerName = PlayerPrefs.GetString (PlayerNameKey, string.Empty);
			server = PlayerPrefs.GetInt (ServerName, 0);
			carrerId = PlayerPrefs.GetInt (Carrer_Id, 0);
			_skill1 = PlayerPrefs.GetInt (Skill_1, 0);
			_skill2 = PlayerPrefs.GetInt (Skill_2, 0);
			_userIcon = PlayerPrefs.GetInt(UserIconKey, 0);
			// A missing name is replaced by StrUtil.GetName() in memory only; it is not saved.
			if (playerName.Length == 0) {
				playerName = StrUtil.GetName ();
			}
			InitTalk ();
    }
}
