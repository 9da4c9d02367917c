using UnityEngine;
public static class VectorCalculator
{
    /// <summary>
    /// 二つのベクトルから方向を求める
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <returns></returns>
    public static float GetAim(Vector2 p1, Vector2 p2)
    {
        float dx = p2.x - p1.x;
        float dy = p2.y - p1.y;
        // The result is in degrees from -180 to 180, with 0 along +x; e.g. (0,0) to (0,1) gives
        // 90.
        float rad = Mathf.Atan2(dy, dx);

        return rad * Mathf.Rad2Deg;
    }

    public static Vector3 GetDirection(Vector3 start, Vector3 goal)
    {
        Vector3 direction = goal - start;
        float distance = direction.magnitude;
        // Equal points give distance zero and the zero vector.
        Vector3 normalized = distance > 0 ? direction / distance : Vector3.zero;
        return normalized;
    }
}
