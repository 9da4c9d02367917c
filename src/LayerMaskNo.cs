/// <summary>
/// LayerMaskを定数として定義している
/// </summary>
public static class LayerMaskNo
{
    /// <summary>
    /// Each mask is one bit shifted left by the matching LayerNo index, so masks can be ORed
    /// together; for example PLAYER is 1 &lt;&lt; 11 = 2048.
    /// </summary>
    public const int DEFAULT = 1 << LayerNo.DEFAULT;
    public const int TRANSPARENT_FX = 1 << LayerNo.TRANSPARENT_FX;
    public const int IGNORE_RAYCAST = 1 << LayerNo.IGNORE_RAYCAST;
    public const int WATER = 1 << LayerNo.WATER;
    public const int UI = 1 << LayerNo.UI;
    public const int BACK = 1 << LayerNo.BACK;
    public const int EFFECT = 1 << LayerNo.EFFECT;
    public const int PLATFORM = 1 << LayerNo.PLATFORM;
    public const int PLAYER = 1 << LayerNo.PLAYER;
    public const int COIN = 1 << LayerNo.COIN;
    /// <summary>
    /// ICE_BLOCK is 1 &lt;&lt; 13 = 8192, and PLATFORM | ICE_BLOCK gives 1024 + 8192 = 9216.
    /// </summary>
    public const int ICE_BLOCK = 1 << LayerNo.ICE_BLOCK;
}
