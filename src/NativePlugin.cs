/*
 * Creates an Android Java object named by placing the given short name into the package format
 * constant; an empty name leaves _androidPlugin null.
 */
using UnityEngine;
using System;

public class NativePlugin: MonoBehaviourWithInit
{
    protected AndroidJavaObject _androidPlugin;
    private const string ANDROIND_CLASS_NAME_FORMAT = "jp.co.norvetro.FootBallOnIce.{0}";

    public void Init(Func<string, IntPtr> init, string androindClassName = "")
    {
        if (!string.IsNullOrEmpty(androindClassName))
        {
            var name = string.Format(ANDROIND_CLASS_NAME_FORMAT, androindClassName);
            Debug.Log("ネイティブプラグイン名 : " + name);
            _androidPlugin = new AndroidJavaObject(name);
        }
    }

}
