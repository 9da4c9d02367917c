using UnityEngine;

/// <summary>
/// BGM管理クラス: the AudioSource on this object plays the scene's BGM on awake.
/// </summary>
public class BGMManager : SingletonMonoBehaviour<BGMManager>
{
    private AudioSource _audioSource;

    private AudioSource Source
    {
        get
        {
            if (_audioSource == null)
            {
                _audioSource = GetComponent<AudioSource>();
            }
            return _audioSource;
        }
    }

    /// <summary>
    /// Runs from Awake, before the first frame.
    /// </summary>
    protected override void Init()
    {
        Source.mute = UserData.IsMute;
    }

    void Update()
    {
        Source.mute = UserData.IsMute;
    }

    public void Pause()
    {
        Source.Pause();
    }

    public void Resume()
    {
        Source.UnPause();
    }
}
