/*
 * Builds a string of the requested length from random lowercase letters a to z, using
 * System.Random rather than Unity's generator.
 */
using UnityEngine;
using System.Text;

public static class StringUtility
{
    /// <summary>
    /// ランダム文字列を生成
    /// </summary>
    /// <param name="length"></param>
    /// <returns></returns>
    public static string GenerateRandomString(int length)
    {
        // A capacity of length means a negative length throws here, and zero returns an empty
        // string.
        StringBuilder s = new StringBuilder(length);
        System.Random r = new System.Random();
        string chars = "abcdefghijklmnopqrstuvwxyz";
        int i;
        for (i = 0; i < length; i++)
        {
            int index = r.Next(chars.Length);
            char c = chars[index];
            s.Append(c);
        }
        return s.ToString();
    }
}
