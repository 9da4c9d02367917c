using UnityEngine;

/// <summary>
/// ユーザーデータ: kept with PlayerPrefsUtility and saved at once.
/// </summary>
public static class UserData
{
    private const string KEY_HIGH_SCORE = "key_high_score";
    private const string KEY_IS_MUTE = "key_is_mute";

    /// <summary>
    /// ハイスコア
    /// </summary>
    public static int HighScore
    {
        get { return PlayerPrefsUtility.Load(KEY_HIGH_SCORE, 0); }
        set
        {
            PlayerPrefsUtility.Save(KEY_HIGH_SCORE, value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// ミュート中か
    /// </summary>
    public static bool IsMute
    {
        get { return PlayerPrefsUtility.Load(KEY_IS_MUTE, false); }
        set
        {
            PlayerPrefsUtility.Save(KEY_IS_MUTE, value);
            PlayerPrefs.Save();
        }
    }
}
