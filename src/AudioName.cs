/// <summary>
/// Audioのキーを定数として定義している
/// </summary>
public static class AudioName
{
    /// <summary>
    /// ゲーム内BGM
    /// </summary>
    public const string BGM_IN_GAME = "BGM_InGame";
    /// <summary>
    /// リザルトBGM
    /// </summary>
    public const string BGM_RESULT = "BGM_Result";
    /// <summary>
    /// セレクト画面BGM
    /// </summary>
    public const string BGM_SELECT = "BGM_Select";
    /// <summary>
    /// タイトルBGM
    /// </summary>
    public const string BGM_TITLE = "BGM_Title";
    /// <summary>
    /// ボタンタップ時のSE
    /// </summary>
    public const string SE_BUTTON = "SE_Button";
    /// <summary>
    /// コインタップ時のSE
    /// </summary>
    public const string SE_COIN = "SE_Coin";
    /// <summary>
    /// 使ってない
    /// </summary>
    public const string SE_CRASH_GLASS = "SE_Crash_Glass";
    /// <summary>
    /// プレイヤー落下時のSE
    /// </summary>
    public const string SE_FALL = "SE_Fall";
    /// <summary>
    /// 指全体にくっつくときのSE
    /// </summary>
    public const string SE_GET = "SE_Get";
    /// <summary>
    /// ゲームスタート時のSE
    /// </summary>
    public const string SE_HIT_1 = "SE_Hit_1";
    /// <summary>
    /// ゲームクリア時のSE
    /// </summary>
    public const string SE_HIT_2 = "SE_Hit_2";
    /// <summary>
    /// 敵に当たったときのSE
    /// </summary>
    public const string SE_HIT_ENEMY = "SE_Hit_enemy";
    /// <summary>
    /// 蹴る時のSE
    /// </summary>
    public const string SE_KICK = "SE_Kick";
    /// <summary>
    /// ペンギンが動くときのSE
    /// </summary>
    public const string SE_MOVE = "SE_Move";
    /// <summary>
    /// 決定ボタンのSE
    /// </summary>
    public const string SE_SELECT = "SE_select";
}
