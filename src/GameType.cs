/// <summary>
/// ゲームタイプ
/// </summary>
[System.Flags]
public enum GameType
{
    /// <summary>
    /// These are bit flags, so masks such as ResultUISwitcher's can hold several types at once.
    /// </summary>
    Mini = 1 << 0,
    ModeSelect = 1 << 1,
    LevelSelect = 1 << 2,
}
