/*
 * Gives each subclass T a lazily found scene instance. The first Instance read searches with
 * FindObjectOfType, runs InitIfNeeded on the result and caches it in a static field kept
 * separately for every T.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviourWithInit where T : MonoBehaviourWithInit
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));

                if (_instance == null)
                {
                    Debug.LogError(typeof(T) + " is nothing");
                }
                else
                {
                    _instance.InitIfNeeded();
                }

            }
            return _instance;
        }
    }

    /// <summary>
    /// Comparing with Instance may trigger that search; any other object of T only gets an error
    /// logged and stays alive.
    /// </summary>
    protected sealed override void Awake()
    {
        if (this == Instance)
        {
            return;
        }

        Debug.LogError(typeof(T) + " is duplicated");
    }
}
