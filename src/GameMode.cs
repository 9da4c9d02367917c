/// <summary>
/// ゲームモード
/// </summary>
public enum GameMode
{
    /// <summary>
    /// Numbers are explicit because serialized fields store the value, so keep existing ones fixed.
    /// </summary>
    RANK_MODE = 0,
    START_MODE = 1,
}
