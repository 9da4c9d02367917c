using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

#pragma warning disable 1591

[System.Serializable]
public enum EnemyType
{
    None,
    Static,   //静止
    Dynamic   //動的
}

/// <summary>
/// 背景データ
/// </summary>
[System.Serializable]
public struct BackgroundBallance
{
    public int scoreMock;
    public Image _bg;
    /// <summary>
    /// Hidden from the Inspector, so this is runtime state rather than configured data.
    /// </summary>
    [HideInInspector]
    public bool _isAppear;
}

/// <summary>
/// コインデータ
/// </summary>
[System.Serializable]
public struct CoinBallance
{
    public int scoreMock;
    public int numberOfCoin;
}

/// <summary>
/// 敵データ
/// </summary>
[System.Serializable]
public struct EnemyValue
{
    public float percent;
    public float Size;
    public float speedChase;
    public float speedVertical;
    public float distanceMove;
    public float speedZigZag;
    public float heightZigZag;
}
/// <summary>
/// ゲーム設定
/// </summary>
[System.Serializable]
public struct GameBallance
{
    public int scoreMock;
    public float minDistance;
    public float maxDistance;
    public List<EnemyValue> staticEnemy;
    public List<EnemyValue> dynamicEnemy;
}

/// <summary>
/// ゲーム設定バランス
/// </summary>
[System.Serializable]
public struct NewGameBallance
{
    public int scoreMock;
    public float speedChase;
    public int numberOfEnemy;
    public float distanceBetweenRow;
    [Range(0f, 1f)]
    public List<float> mainPercent;
    [Range(0f, 1f)]
    public List<float> additionalPercent;
}

#pragma warning restore 1591
