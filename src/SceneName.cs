/// <summary>
/// Each string must equal a scene's asset name. SceneNo keeps a number under each same constant
/// name, so add new entries to both.
/// </summary>
public static class SceneName
{
    /// <summary>
    /// Demo
    /// </summary>
    public const string DOTWEEN_ANIMATION_ADVANCED = "DOTweenAnimation_Advanced";
    public const string DOTWEEN_ANIMATION_BASICS = "DOTweenAnimation_Basics";
    public const string DOTWEEN_PATH = "DOTweenPath";
    /// <summary>
    /// ガチャ
    /// </summary>
    public const string GACHA_SCENE = "GachaScene";
    /// <summary>
    /// GAME
    /// </summary>
    public const string GAME = "Game";
    /// <summary>
    /// プレイヤーのプレイ方法を選択する画面
    /// </summary>
    public const string LEVEL_SELECT = "LevelSelect";
    /// <summary>
    /// ロード画面
    /// </summary>
    public const string LOAD = "Load";
    /// <summary>
    /// ゲームモードを選択する画面
    /// </summary>
    public const string MODE_SELECT = "ModeSelect";
    /// <summary>
    /// リザルト
    /// </summary>
    public const string RESULT = "Result";
    /// <summary>
    /// ステージ選択画面
    /// </summary>
    public const string SELECT_SCENE = "SelectScene";
    /// <summary>
    /// SPLASH
    /// </summary>
    public const string SPLASH_SCENE = "SplashScene";
    /// <summary>
    /// タイトル
    /// </summary>
    public const string TITLE = "Title";
}
