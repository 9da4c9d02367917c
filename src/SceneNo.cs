/// <summary>
/// Values cover 0 to 11 with no gap or repeat; a new scene takes 12 and needs a matching SceneName
/// entry.
/// </summary>
public static class SceneNo
{
    /// <summary>
    /// Demo
    /// </summary>
    public const int DOTWEEN_ANIMATION_ADVANCED = 6;
    public const int DOTWEEN_ANIMATION_BASICS = 7;
    public const int DOTWEEN_PATH = 8;
    /// <summary>
    /// ガチャ
    /// </summary>
    public const int GACHA_SCENE = 3;
    /// <summary>
    /// GAME
    /// </summary>
    public const int GAME = 4;
    /// <summary>
    /// プレイヤーのプレイ方法を選択する画面
    /// </summary>
    public const int LEVEL_SELECT = 9;
    /// <summary>
    /// ロード画面
    /// </summary>
    public const int LOAD = 10;
    /// <summary>
    /// ゲームモードを選択する画面
    /// </summary>
    public const int MODE_SELECT = 11;
    /// <summary>
    /// リザルト
    /// </summary>
    public const int RESULT = 5;
    /// <summary>
    /// ステージ選択画面
    /// </summary>
    public const int SELECT_SCENE = 2;
    /// <summary>
    /// SPLASH
    /// </summary>
    public const int SPLASH_SCENE = 0;
    /// <summary>
    /// タイトル
    /// </summary>
    public const int TITLE = 1;
}
