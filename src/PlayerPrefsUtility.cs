/*
 * Wraps Unity PlayerPrefs so that a value is saved under a key and read back with a default when
 * the key is absent. Ints and floats use the native PlayerPrefs slots, while decimal, DateTime and
 * bool are stored as strings. Lists and dictionaries are turned into Base64 text through
 * BinaryFormatter. A key should be read with the Load overload that matches the Save overload that
 * wrote it, because the stored form differs by type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using UnityEngine;

public static class PlayerPrefsUtility
{
    #region 保存

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void Save(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void Save(string key, decimal value)
    {
        // Stored as text because PlayerPrefs has no decimal slot; ToString uses the current
        // culture, and Load parses with that same default culture.
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Save(string key, DateTime value)
    {
        // ToBinary packs the ticks and the Kind into one long, written as text so that Load can
        // rebuild it with Convert.ToInt64 and FromBinary.
        PlayerPrefs.SetString(key, value.ToBinary().ToString());
    }

    public static void Save(string key, bool value)
    {
        // A bool is encoded as a string: true stores the key itself, and false stores an empty
        // string, which matches the IsNullOrEmpty test in Load.
        if (value == true)
        {
            PlayerPrefs.SetString(key, key);
        }
        else
        {
            PlayerPrefs.SetString(key, string.Empty);
        }
    }

    public static void SaveList<Value>(string key, List<Value> value)
    {
        // Lists go through Serialize, so Value must be serializable by BinaryFormatter or the call
        // throws.
        PlayerPrefs.SetString(key, Serialize(value));
    }

    public static void SaveDict<Key, Value>(string key, Dictionary<Key, Value> value)
    {
        PlayerPrefs.SetString(key, Serialize(value));
    }
    #endregion

    #region 取得

    /// <summary>
    /// The Load overloads return defaultValue only when the key is missing; a stored value always
    /// wins.
    /// </summary>
    public static int Load(string key, int defaultValue)
    {
        if (PlayerPrefs.HasKey(key) == false)
        {
            return defaultValue;
        }
        return PlayerPrefs.GetInt(key);
    }

    public static float Load(string key, float defaultValue)
    {
        if (PlayerPrefs.HasKey(key) == false)
        {
            return defaultValue;
        }
        return PlayerPrefs.GetFloat(key);
    }

    public static string Load(string key, string defaultValue)
    {
        if (PlayerPrefs.HasKey(key) == false)
        {
            return defaultValue;
        }
        return PlayerPrefs.GetString(key);
    }

    public static decimal Load(string key, decimal defaultValue)
    {
        if (PlayerPrefs.HasKey(key) == false)
        {
            return defaultValue;
        }
        // decimal.Parse throws if the stored text is not a number in the current culture's format.
        return decimal.Parse(PlayerPrefs.GetString(key));
    }

    public static DateTime Load(string key, DateTime defaultValue)
    {
        if (PlayerPrefs.HasKey(key) == false)
        {
            return defaultValue;
        }
        string valueStr = PlayerPrefs.GetString(key);
        return DateTime.FromBinary(Convert.ToInt64(valueStr));
    }

    public static bool Load(string key, bool defaultValue)
    {
        if (PlayerPrefs.HasKey(key) == false)
        {
            return defaultValue;
        }
        // Any non-empty string counts as true, so a stored false means the key exists but holds an
        // empty string.
        return !string.IsNullOrEmpty(PlayerPrefs.GetString(key));
    }

    public static List<Value> LoadList<Value>(string key)
    {
        if (PlayerPrefs.HasKey(key) == false)
        {
            // A missing key gives a new empty list rather than null; that list is not stored until
            // SaveList is called.
            return new List<Value>();
        }
        return Deserialize<List<Value>>(PlayerPrefs.GetString(key));
    }

    public static Dictionary<Key, Value> LoadDict<Key, Value>(string key)
    {
        if (PlayerPrefs.HasKey(key) == false)
        {
            return new Dictionary<Key, Value>();
        }
        return Deserialize<Dictionary<Key, Value>>(PlayerPrefs.GetString(key));
    }

    /// <summary>
    /// シリアライズ
    /// 主にジェネリック型のデータをstringにシリアライズする際に使用
    /// </summary>
    /// <typeparam name="ObjectType"></typeparam>
    /// <param name="obj"></param>
    /// <returns></returns>
    static string Serialize<ObjectType>(ObjectType obj)
    {
        // オブジェクトをbyte配列にシリアライズ
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        // BinaryFormatter writes the object graph into the memory stream, and its bytes are then
        // Base64-encoded so they fit in a PlayerPrefs string.
        bf.Serialize(ms, obj);
        // byte配列をstringにして返す
        return Convert.ToBase64String(ms.GetBuffer());
    }

    /// <summary>
    /// デシリアライズ
    /// 主にジェネリック型のデータをstringからシリアライズして取得する際に使用
    /// </summary>
    /// <typeparam name="ObjectType"></typeparam>
    /// <param name="str"></param>
    /// <returns></returns>
    static ObjectType Deserialize<ObjectType>(string str)
    {
        // string型をbyte配列にして
        BinaryFormatter bf = new BinaryFormatter();
        // The Base64 text is decoded back to bytes and BinaryFormatter rebuilds the object; the
        // cast throws if the stored type differs from ObjectType.
        MemoryStream ms = new MemoryStream(Convert.FromBase64String(str));
        // byte配列をデシリアライズして返す
        return (ObjectType)bf.Deserialize(ms);
    }

    #endregion
}
