/*
 * Extension methods that shift or set one coordinate of a Transform, or list a GameObject's direct
 * children. Each position method reads the whole vector, changes one axis and writes back a new
 * Vector3.
 */
using UnityEngine;

/// <summary>
/// 拡張メソッド
/// </summary>
public static class Extensions
{
    public static void AddPositionX(this Transform transform, float x)
    {
        // Transform.position returns a copy, so the changed vector has to be assigned back;
        // setting p.x alone would not move the object.
        var p = transform.position;
        transform.position = new Vector3(p.x + x, p.y, p.z);
    }

    public static void AddPositionY(this Transform transform, float y)
    {
        var p = transform.position;
        transform.position = new Vector3(p.x, p.y + y, p.z);
    }

    public static void AddPositionZ(this Transform transform, float z)
    {
        var p = transform.position;
        transform.position = new Vector3(p.x, p.y, p.z + z);
    }

    /// <summary>
    /// Works in the parent's space, so on a child the shift is scaled and rotated by its parents,
    /// unlike AddPositionX.
    /// </summary>
    public static void AddLoacalPositionX(this Transform transform, float x)
    {
        var p = transform.localPosition;
        transform.localPosition = new Vector3(p.x + x, p.y, p.z);
    }

    public static void AddLoacalPositionZ(this Transform transform, float z)
    {
        var p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, p.y, p.z + z);
    }

    public static void SetLocalPositionX(this Transform transform, float x)
    {
        var p = transform.localPosition;
        transform.localPosition = new Vector3(x, p.y, p.z);
    }

    /// <summary>
    /// 直下の子オブジェクト
    /// </summary>
    public static GameObject[] GetChildren(this GameObject gameObject)
    {
        // Sized from childCount and filled in sibling order; grandchildren are left out, and a
        // childless object gives an empty array.
        var children = new GameObject[gameObject.transform.childCount];
        for (int i = 0; i < children.Length; i++)
        {
            children[i] = gameObject.transform.GetChild(i).gameObject;
        }
        return children;
    }
}
