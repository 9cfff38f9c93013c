/*
 * Stores user preference toggles as "accept" or "deny" strings in PlayerPrefs, and Awake seeds
 * defaults for any key not yet present. Each set/accept pair writes and reads one key, and readers
 * return true only for "accept". The game toggle lives instead on ProfileInfo's player as 1 or 0.
 * The watch toggle also caches its value in isWatch and sets DorteviaResultInfo's toy type.
 */
using UnityEngine;

public class LocalSave : MonoBehaviour
{
	/// <summary>
	/// Only missing keys are written, so values the user already chose are kept. Watch defaults to
	/// deny and the bet type to "0"; every other key defaults to accept.
	/// </summary>
	public void Awake () {
		if (!PlayerPrefs.HasKey ("AcceptGameStatus")) {
			PlayerPrefs.SetString ("AcceptGameStatus", "accept");
		}
		
		
		if (!PlayerPrefs.HasKey ("AcceptWatchStatus")) {
			PlayerPrefs.SetString ("AcceptWatchStatus", "deny");
		}
		
		if (!PlayerPrefs.HasKey ("AcceptGiftStatus")) {
			PlayerPrefs.SetString ("AcceptGiftStatus", "accept");
		}
		
		if (!PlayerPrefs.HasKey ("AcceptRankStatus")) {
			PlayerPrefs.SetString ("AcceptRankStatus", "accept");
		}
		
		if (!PlayerPrefs.HasKey ("AcceptMusicStatus")) {
			PlayerPrefs.SetString ("AcceptMusicStatus", "accept");
		}
		
		if (!PlayerPrefs.HasKey ("AcceptGyroStatus")) {
			PlayerPrefs.SetString ("AcceptGyroStatus", "accept");
		}
		
		if (!PlayerPrefs.HasKey ("PlayerBetType")) {
			PlayerPrefs.SetString ("PlayerBetType", "0");
		}
	}

	void OnEnable(){
		// Refreshes the static isWatch cache from PlayerPrefs each time this component is enabled.
		acceptWatchStatus ();
	}

    public static void setAcceptGameStatus(bool b) {
        if (b == true) {
			// acceptGameStatus reads true only for exactly 1.
			ProfileInfo.Instance().player.accept_game = 1;
        } else {
			ProfileInfo.Instance().player.accept_game = 0;
        }
    }

    public static bool acceptGameStatus() {
		bool status = false;
		if (ProfileInfo.Instance().player.accept_game == 1) {
			status = true;
		}
		return status;
    }

	/// <summary>
	/// Cached copy of the watch setting, updated only by the watch setters and acceptWatchStatus,
	/// so reading IsWatch before any of them runs gives false.
	/// </summary>
	private static bool isWatch = false;
	public static bool IsWatch {
		get{ return isWatch;}
	}
	public static void setAcceptWatchStatus(bool b) {
		if (b == true) {
			PlayerPrefs.SetString ("AcceptWatchStatus", "accept");
			isWatch = true;
			// Changing the setting also changes toy_type: WATCH when accepted, JOIN when denied.
			DorteviaResultInfo.Instance().toy_type = TOY_TYPE.WATCH;

		} else {
			PlayerPrefs.SetString ("AcceptWatchStatus", "deny");
			isWatch = false;
			DorteviaResultInfo.Instance().toy_type = TOY_TYPE.JOIN;
		}
		Debug.Log (DorteviaResultInfo.Instance ().toy_type);
	}

	//弹窗的时候会被设置为默认假
	public static void setAcceptWatchStatus() {
			// Unlike the bool overload, this leaves toy_type as it is.
			PlayerPrefs.SetString ("AcceptWatchStatus", "deny");
			isWatch = false;
	}
	
	public static bool acceptWatchStatus() {
		// A missing or unrecognised value is treated like deny.
		if (PlayerPrefs.GetString ("AcceptWatchStatus") == "accept") {
			isWatch = true;
			return true;
		} else if (PlayerPrefs.GetString ("AcceptWatchStatus") == "deny") {
			isWatch = false;
			return false;
		} else {
			isWatch = false;
			return false;
		}
	}

	public static void setPlayerBetType(int betType){
		PlayerPrefs.SetInt ("PlayerBetType", betType);
	}
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 when no integer is stored under the key.
	/// </summary>
	public static int getPlayerBetType(){
		return PlayerPrefs.GetInt("PlayerBetType");
	}

    public static void setGiftStatus(bool b) {
        if (b == true) {
            PlayerPrefs.SetString("AcceptGiftStatus", "accept");
        } else {
            PlayerPrefs.SetString("AcceptGiftStatus", "deny");
        }
    }

    public static bool acceptGiftStatus() {
        if (PlayerPrefs.GetString("AcceptGiftStatus") == "accept") {
            return true;
        } else if (PlayerPrefs.GetString("AcceptGiftStatus") == "deny") {
            return false;
        } else {
			// A value that is neither accept nor deny shows a tip and reads as false; the rank
			// reader does the same.
			RoomTip.Instance.ShowTip("不显示礼物特效",3);
            return false;
        }
    }

    public static void setRankStatus(bool b) {
        if (b == true) {
            PlayerPrefs.SetString("AcceptRankStatus", "accept");
        } else {
            PlayerPrefs.SetString("AcceptRankStatus", "deny");
        }
    }

    public static bool acceptRankStatus() {
        if (PlayerPrefs.GetString("AcceptRankStatus") == "accept") {
            return true;
        } else if (PlayerPrefs.GetString("AcceptRankStatus") == "deny") {
            return false;
        } else {
            RoomTip.Instance.ShowTip("不显示排行榜",3);
            return false;
        }
    }

    public static void setMusicStatus(bool b)
    {
        if (b == true)
        {
            PlayerPrefs.SetString("AcceptMusicStatus", "accept");
        }
        else
        {
            PlayerPrefs.SetString("AcceptMusicStatus", "deny");
        }
    }

    public static bool acceptMusicStatus()
    {
        // The music and gyro readers fall back to false silently, with no tip.
        if (PlayerPrefs.GetString("AcceptMusicStatus") == "accept")
        {
            return true;
        }
        else if (PlayerPrefs.GetString("AcceptMusicStatus") == "deny")
        {
            return false;
        }
        else
        {
            return false;
        }
    }

    public static void setGyroStatus(bool b) {
        if (b == true) {
            PlayerPrefs.SetString("AcceptGyroStatus", "accept");
        } else {
            PlayerPrefs.SetString("AcceptGyroStatus", "deny");
        }
    }

    public static bool acceptGyroStatus() {
        if (PlayerPrefs.GetString("AcceptGyroStatus") == "accept") {
            return true;
        } else if (PlayerPrefs.GetString("AcceptGyroStatus") == "deny") {
            return false;
        } else {
            return false;
        }
    }
}
