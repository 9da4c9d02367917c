/// <summary>
/// Layer番号を定数として定義している
/// </summary>
public static class LayerNo
{
    /// <summary>
    /// Indices 3, 6 and 7 are skipped, and each index must stay below 32 so that the shifts in
    /// LayerMaskNo fit an int.
    /// </summary>
    public const int DEFAULT = 0;
    public const int TRANSPARENT_FX = 1;
    public const int IGNORE_RAYCAST = 2;
    public const int WATER = 4;
    public const int UI = 5;
    public const int BACK = 8;
    public const int EFFECT = 9;
    public const int PLATFORM = 10;
    public const int PLAYER = 11;
    public const int COIN = 12;
    public const int ICE_BLOCK = 13;
}
