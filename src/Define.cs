/// <summary>
/// 定数を保持する
/// </summary>
public static class Define
{
    /// <summary>
    /// スコア単位
    /// </summary>
    public const string SCORE_UNIT = "";
}
