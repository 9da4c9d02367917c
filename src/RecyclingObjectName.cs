/// <summary>
/// オブジェクト再利用化キーを定数として定義している
/// </summary>
public static class RecyclingObjectName
{
    /// <summary>
    /// サンプルキューブのキー
    /// </summary>
    public const string SAMPLE_CUBE = "SampleCube";
}
