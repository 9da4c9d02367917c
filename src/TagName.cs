/// <summary>
/// Tag名を定数として定義している
/// </summary>
public static class TagName
{
    /// <summary>
    /// コイン
    /// </summary>
    public const string COIN = "Coin";
    /// <summary>
    /// EditorOnly, Finish, GameController, MainCamera, Player, Respawn and Untagged are Unity's
    /// built-in tags; the others here must be defined in the project's tag list before objects can
    /// use them.
    /// </summary>
    public const string EDITOR_ONLY = "EditorOnly";
    public const string ENEMY = "Enemy";
    public const string FINISH = "Finish";
    public const string GAME_CONTROLLER = "GameController";
    /// <summary>
    /// セレクト画面で選択できないボタン
    /// </summary>
    public const string LOCK_SELECT = "LockSelect";
    public const string MAIN_CAMERA = "MainCamera";
    /// <summary>
    /// メインペンギン
    /// </summary>
    public const string MAIN_PLAYER = "MainPlayer";
    public const string PLAYER = "Player";
    public const string RESPAWN = "Respawn";
    public const string UICAMERA = "UICamera";
    /// <summary>
    /// Untagged is the tag Unity reports for objects given no tag.
    /// </summary>
    public const string UNTAGGED = "Untagged";
    /// <summary>
    /// 味方キャラ
    /// </summary>
    public const string WHITE_ENEM = "WhiteEnem";
}
