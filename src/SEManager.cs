/*
 * Plays one-shot sound effects loaded from Resources by key, skipping them while the user is
 * muted. A positive delay runs through a coroutine that checks mute again when it fires.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// SE管理クラス
/// </summary>
public class SEManager : SingletonMonoBehaviour<SEManager>
{
    private AudioSource _audioSource;

    /// <summary>
    /// Resources のキー名の SE を再生する。ミュート中は何もしない
    /// </summary>
    public void PlaySE(string key, float delay = 0, float volume = 1, float pitch = 1)
    {
        if (UserData.IsMute)
        {
            return;
        }

        // A zero or negative delay plays at once.
        if (delay > 0)
        {
            StartCoroutine(PlayAfter(key, delay, volume, pitch));
        }
        else
        {
            Play(key, volume, pitch);
        }
    }

    IEnumerator PlayAfter(string key, float delay, float volume, float pitch)
    {
        yield return new WaitForSeconds(delay);
        if (!UserData.IsMute)
        {
            Play(key, volume, pitch);
        }
    }

    void Play(string key, float volume, float pitch)
    {
        // The source is cached after the first lookup, and an object without an AudioSource gets
        // one added here.
        if (_audioSource == null)
        {
            _audioSource = GetComponent<AudioSource>();
            if (_audioSource == null)
            {
                _audioSource = gameObject.AddComponent<AudioSource>();
            }
        }

        // Pitch is set on the one shared source before every play.
        _audioSource.pitch = pitch;
        _audioSource.PlayOneShot(Resources.Load<AudioClip>(key), volume);
    }
}
