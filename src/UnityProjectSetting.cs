/*
 * Settings asset holding the game type and stage count, loaded once from Resources and cached in a
 * static field. A missing asset logs an error, returns null and is looked up again on the next
 * access.
 */
using UnityEngine;

/// <summary>
/// Project settings loaded from Resources/Data/UnityProjectSetting.
/// </summary>
public class UnityProjectSetting : ScriptableObject
{
    public GameType GameType = GameType.Mini;
    public int StageNum = 1;

    private static UnityProjectSetting _entity;

    public static UnityProjectSetting Entity
    {
        get
        {
            if (_entity == null)
            {
                _entity = Resources.Load<UnityProjectSetting>("Data/UnityProjectSetting");
                if (_entity == null)
                {
                    Debug.LogError("Data/UnityProjectSetting not found");
                }
            }
            return _entity;
        }
    }
}
