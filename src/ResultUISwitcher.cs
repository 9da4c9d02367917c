/*
 * Shows or hides one result-screen UI branch. On Start it classifies the last game as GameOver,
 * Clear or AllClear from CacheData and UnityProjectSetting. It then enables its child components
 * only when both that result and the project's game type are among the flags chosen in the
 * Inspector.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class ResultUISwitcher : MonoBehaviour
{
    /// <summary>
    /// タイプ
    /// </summary>
    [Flags]
    enum ResultType
    {
        GameOver = 1 << 0,
        AllClear = 1 << 1,
        Clear = 1 << 2,
    }

    /// <summary>
    /// UIを表示させるリザルトタイプ
    /// </summary>
    [EnumFlags]
    [SerializeField]
    ResultType _targetResultType;
    [EnumFlags]
    [SerializeField]
    GameType _targetGameType;

    void Start()
    {
        UpdateState();
    }

    /// <summary>
    /// UIの表示状態を更新する
    /// </summary>
    void UpdateState()
    {
        var isActive = false;
        var resultType = ResultType.GameOver;
        if (CacheData.Entity.IsClear == true)
        {
            // Reaching the last stage, or any clear in Mini mode, counts as AllClear; e.g. with
            // StageNum 5, clearing StageNo 5 gives AllClear.
            if (CacheData.Entity.StageNo >= UnityProjectSetting.Entity.StageNum
                || UnityProjectSetting.Entity.GameType == GameType.Mini)
            {
                resultType = ResultType.AllClear;
            }
            else
            {
                resultType = ResultType.Clear;
            }
        }

        isActive = _targetResultType.HasFlag(resultType)
                    && _targetGameType.HasFlag(UnityProjectSetting.Entity.GameType);

        foreach (var target in GetComponentsInChildren<MonoBehaviour>())
        {
            if (target != this)
                target.enabled = isActive;
        }
    }
}
