/*
 * Shares the current run's stage number, clear and new-record flags and score through one
 * ScriptableObject asset. The asset is loaded from Resources at "Data/CacheData" the first time
 * Entity is read.
 */
using UnityEngine;

public class CacheData : ScriptableObject
{
    public int StageNo = 1;
    public bool IsClear = false;
    public bool IsNewRecored = false;
    public float CurrentScore = 0;

    private static CacheData _entity;

    public static CacheData Entity
    {
        get
        {
            if (_entity == null)
            {
                _entity = Resources.Load<CacheData>("Data/CacheData");
                if (_entity == null)
                {
                    Debug.LogError("Data/CacheData not found");
                }

                // The reset happens only on that first load; later reads return the same object
                // with whatever values were written since.
                _entity.Refresh();
            }
            return _entity;
        }
    }

    public void Refresh()
    {
        IsClear = false;
        IsNewRecored = false;
        CurrentScore = 0;
        StageNo = 1;

    }
}
