/// <summary>
/// シェアを行う場所
/// </summary>
public enum ShareLocation
{
    /// <summary>
    /// The explicit numbers are what gets serialized, so don't renumber existing entries.
    /// </summary>
    Title = 0,
    Result = 1,
    Clear = 2,
    Miss = 3,
}
