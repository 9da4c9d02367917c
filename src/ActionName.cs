/*
 * Holds three strings named walk, jump and die, all set by its constructor.
 */
using UnityEngine;

public struct ActionName
{
    public string walk;
    public string jump;
    public string die;

    public ActionName(string walk, string jump, string die)
    {
        this.walk = walk;
        this.jump = jump;
        this.die = die;
    }
}
