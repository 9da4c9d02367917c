/*
 * Random draws using UnityEngine.Random: a hit or miss from a percentage, and a weighted pick of
 * one dictionary key; the int overloads convert their input to float and delegate.
 */
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

public static class ProbabilityCalclator
{
    /// <summary>
    /// パーセンテージ（百分率）から抽選を行う
    /// </summary>
    /// <param name="percent"></param>
    /// <returns>True->当たり  False->外れ</returns>
    public static bool DetectFromPercent(int percent)
    {
        return DetectFromPercent((float)percent);
    }

    public static bool DetectFromPercent(float percent)
    {
        int decimalPlaces = 0;
        // Decimal digits in the invariant text scale the percent to an integer; e.g. 12.5 gives
        // magnification 10, all 1000 and hit 125, so Random.Range(0, 1000) < 125.
        if (percent.ToString(CultureInfo.InvariantCulture).IndexOf(".") > 0)
        {
            decimalPlaces = percent.ToString(CultureInfo.InvariantCulture).Split('.')[1].Length;
        }
        int magnification = (int)Mathf.Pow(10, decimalPlaces);
        int all = 100 * magnification;
        int hit = (int)(magnification * percent);

        return Random.Range(0, all) < hit;
    }

    /// <summary>
    /// 指定した確率配列から抽選を行う
    /// </summary>
    /// <typeparam name="T">抽選対象オブジェクトのタイプ</typeparam>
    /// <param name="targetDict">抽選対象</param>
    /// <returns></returns>
    public static T DetermineFromDict<T>(Dictionary<T, int> targetDict)
    {
        Dictionary<T, float> target = new Dictionary<T, float>();

        foreach (var keyValuePair in targetDict)
        {
            target.Add(keyValuePair.Key, keyValuePair.Value);
        }
        return DetermineFromDict<T>(target);
    }

    public static T DetermineFromDict<T>(Dictionary<T, float> targetDict)
    {
        float maxProbability = 0f;

        foreach (float probability in targetDict.Values)
        {
            maxProbability += probability;
        }

        // Weights need not sum to 100; e.g. with weights 1 and 3 the total is 4, and a roll of 2.5
        // passes the first key (1.5 left) and lands on the second.
        float random = Random.Range(0f, maxProbability);

        foreach (var keyValuePair in targetDict)
        {
            random -= keyValuePair.Value;
            if (random < 0)
            {
                return keyValuePair.Key;
            }
        }

        // Reached when the roll equals the total, because the float range includes its maximum.
        Debug.LogError("抽選ができませんでした");
        var keys = new List<T>(targetDict.Keys);
        return keys[0];
    }
}
