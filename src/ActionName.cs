using UnityEngine;

/// <summary>
/// Holds the three animation names for walking, jumping and dying.
/// </summary>
public struct ActionName
{
    public string walk;
    public string jump;
    public string die;

    public ActionName(string a, string b, string c)
    {
        walk = a;
        jump = b;
        die = c;
    }
}
