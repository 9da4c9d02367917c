/*
 * Runs a subclass's Init override at most once per object through InitIfNeeded; Awake is virtual
 * so SingletonMonoBehaviour can seal it.
 */
using UnityEngine;

public class MonoBehaviourWithInit : MonoBehaviour
{
    private bool _isInitialized;

    public void InitIfNeeded()
    {
        if (_isInitialized)
        {
            return;
        }
        Init();
        _isInitialized = true;
    }

    protected virtual void Init()
    {
    }

    protected virtual void Awake()
    {
    }
}
