/// <summary>
/// SortingLayerの名前を定数として定義している
/// </summary>
public static class SortingLayerName
{
    /// <summary>
    /// This must equal a sorting layer name in the project exactly, including case.
    /// </summary>
    public const string DEFAULT = "Default";
}
