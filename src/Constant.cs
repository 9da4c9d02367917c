/*
 * Holds the game's tuning constants and wraps PlayerPrefs so that each saved value has its own
 * getter and setter. Booleans are stored as the ints 0 and 1 through Convert, so a missing key
 * reads as false. Most setters call PlayerPrefs.Save at once, but setNumberHighScore and
 * setCurrentDateTime do not. Unlock flags use one key per character, made by appending the index
 * to a prefix. shouldShowReward compares a saved "day;hour;minute" stamp with the current time and
 * writes a new stamp whenever it returns true.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class Constant {
	/// <summary>
	/// EndingManager checks unlocks for indices 1 through this value.
	/// </summary>
	public const int MAX_NUMBER_CHARACTER = 11;
	/// <summary>
	/// When true, isUnlockCharacter returns true for every index without reading or writing
	/// PlayerPrefs.
	/// </summary>
	public static bool CHEAT_SELECT_GACHA = false;
	public const int COST_PER_GACHA = 20;
	public const int COIN_PER_TWEET = 3;

	private const string KEY_CHARACTER_UNLOCK = "key_character_isunlock_index_";
	public const string KEY_COIN = "key_totalcoin";
	private const string KEY_CURRENT_CHARACTER = "key_current_character";
	private const string KEY_LAST_USING_CHARACTER = "key_last_character";

	private const string KEY_RETRY_MODE = "retry_game";
	private const string KEY_CURRENT_TIME = "_current_time";

	private const string KEY_GET_NEW_CHAR = "_get_new_character";
	private const string KEY_CURRENT_PERCENT_APPEAR_NEW_CHAR = "percent_appear_new_char";
	private const string KEY_NUMBER_OF_HIGH_SCORE = "time_hight_score";
	public const string KEY_SHOULD_RUN_ONTITLE = "key_should_run_on_title";
	public const string KEY_BTNSTART_MODE = "key_btnstart_mode";

	private const string KEY_SHOULD_EARN_COIN_BY_TWEET = "earcoin_by_tweet";

    public static bool shouldEarnCoinByTweet(){
        // GetInt returns 0 for a missing key, so this is false until it is set.
        return Convert.ToBoolean(PlayerPrefs.GetInt(KEY_SHOULD_EARN_COIN_BY_TWEET));
    }

    public static void setShouldEarnCoinByTweet(bool value){
        PlayerPrefs.SetInt(KEY_SHOULD_EARN_COIN_BY_TWEET, Convert.ToInt32(value));
        PlayerPrefs.Save();
    }
    
    /// <summary>
    /// No Save here; the value is written out when a later setter calls Save.
    /// </summary>
    public static void setNumberHighScore(int value){
        PlayerPrefs.SetInt(KEY_NUMBER_OF_HIGH_SCORE, value);
    }

    public static int getNumberOfHighScore() {
        return PlayerPrefs.GetInt(KEY_NUMBER_OF_HIGH_SCORE);
    }

    public static void setCurrentDateTime(){
        // Only the day of the month, the hour and the minute are kept, for example "14;9;5" for
        // 9:05 on the 14th.
        string dateTime = DateTime.Now.Day + ";" + DateTime.Now.Hour + ";" + DateTime.Now.Minute;

		PlayerPrefs.SetString( KEY_CURRENT_TIME, dateTime );
    }
    
    public static bool shouldShowReward() {
        string value = PlayerPrefs.GetString(KEY_CURRENT_TIME);
        // With no stamp yet, the first call stores one and returns true.
        if (value != string.Empty) {
            // Expects the three parts that setCurrentDateTime writes.
            string[] components = value.Split(';');
            int day = Convert.ToInt32(components[0]);
            int hour = Convert.ToInt32(components[1]);
            int minute = Convert.ToInt32(components[2]);
            int currentDay = DateTime.Now.Day;
            int currentHour = DateTime.Now.Hour;
            int currentMinute = DateTime.Now.Minute;
            // Example: stamp "14;9;5". At 9:12 the minutes differ by 7, so the result is true and
            // a new stamp is saved. At 9:08 the result is false and the stamp stays. At 10:01 the
            // hours differ by 1, so the result is true.
            if (day != currentDay) {
                setCurrentDateTime();
                return true;
            }
            
            if ((currentHour - hour) >= 1){
                setCurrentDateTime();
                return true;
            }
            
            if ((currentMinute - minute) >= 5) {
                setCurrentDateTime();
                return true;
            }
        } else { 
            setCurrentDateTime();
            return true;
        }
        
        return false;
    }

    public static int getfps(){
        return 60;
    }

    public static bool isPauseGame(){
        // Treats the game as paused only when timeScale is exactly 0.
        return Time.timeScale == 0;
    }

    public static bool isRetryTouch() {
        return Convert.ToBoolean(PlayerPrefs.GetInt(KEY_RETRY_MODE));
    }

    public static void setIsRetryTouched(bool value){
        PlayerPrefs.SetInt(KEY_RETRY_MODE, Convert.ToInt32(value));
        PlayerPrefs.Save();
    }

    public static int getPercentAppearNewChar() {
        // Never below 30; an unset key, which reads as 0, gives 30.
        return Mathf.Max (30, PlayerPrefs.GetInt (KEY_CURRENT_PERCENT_APPEAR_NEW_CHAR));
    }

    public static void setPercentAppearNewChar(int percent){
        PlayerPrefs.SetInt(KEY_CURRENT_PERCENT_APPEAR_NEW_CHAR, percent);
        PlayerPrefs.Save();
    }

    public static bool isGetNewChar(){
		return Convert.ToBoolean(PlayerPrefs.GetInt ( KEY_GET_NEW_CHAR ));
    }

    public static void setGetNewChar(bool value){
        PlayerPrefs.SetInt(KEY_GET_NEW_CHAR, Convert.ToInt32(value));
        PlayerPrefs.Save();
    }

	public static bool isUnlockCharacter(int stage){
		if (CHEAT_SELECT_GACHA) {
			return true;
		}
		string key = KEY_CHARACTER_UNLOCK + stage.ToString();
		// Index 1 is always unlocked and its key is never read or written.
		if (stage != 1) {
			if (PlayerPrefs.HasKey(key)) {
				int value = PlayerPrefs.GetInt(key);
				return Convert.ToBoolean(value);
			} else {
				// A missing key is saved as locked, so later calls find it with HasKey.
				setUnLockCharacter (stage, false);
				return false;
			}
		}
		return true;
	}

	public static void setUnLockCharacter(int stage, bool value){
		string key = KEY_CHARACTER_UNLOCK + stage.ToString();
		PlayerPrefs.SetInt(key, Convert.ToInt32(value));
		PlayerPrefs.Save();
	}

	public static int getLastUseCharacter(){
		var key = KEY_LAST_USING_CHARACTER;
		// Never below 1, so an unset value gives character 1.
		return Mathf.Max (1, PlayerPrefs.GetInt (key));
	}

	public static void setLastUseCharacter(int index){
		PlayerPrefs.SetInt(KEY_LAST_USING_CHARACTER, index);
		PlayerPrefs.Save();
	}

	public static int getCurrentCharacter(){
		var key = KEY_CURRENT_CHARACTER;
		// Same floor of 1 as the last-used character.
		return Mathf.Max (1, PlayerPrefs.GetInt (key));
	}

	public static void setCurrentCharacter(int index){
		var key = KEY_CURRENT_CHARACTER;
		PlayerPrefs.SetInt (key, index);
		PlayerPrefs.Save ();
	}

	public static void setTotalCoin(int coin){
		var key = KEY_COIN;
		PlayerPrefs.SetInt (key, coin);
		PlayerPrefs.Save ();
	}

	public static int getTotalCoin(){
		var key = KEY_COIN;
		// An unset total reads as 0.
		return PlayerPrefs.GetInt (key);
	}

	public static bool shouldMakePlayerRunOnTitle(){
		var key = KEY_SHOULD_RUN_ONTITLE;
		return Convert.ToBoolean( PlayerPrefs.GetInt (key) );
	}

	public static void setshouldMakePlayerRunOnTitle(bool value) {
		var key = KEY_SHOULD_RUN_ONTITLE;
		PlayerPrefs.SetInt (key, Convert.ToInt32(value));
		PlayerPrefs.Save ();
	}
}
