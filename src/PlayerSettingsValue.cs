/// <summary>
/// プレイヤー設定を定数として定義している
/// </summary>
public static class PlayerSettingsValue
{
    /// <summary>
    /// パッケージID
    /// </summary>
    public const string BUNDLE_IDENTIFIER = "jp.co.norvetro.FootBallOnIce";
    /// <summary>
    /// Buildバージョン
    /// </summary>
    public const string BUNDLE_VERSION = "1.0.0";
    /// <summary>
    /// アプリ名
    /// </summary>
    public const string PRODUCT_NAME = " 氷結ドリブル";
}
