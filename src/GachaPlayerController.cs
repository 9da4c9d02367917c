/*
 * Runs a gacha scene: Start draws a character id, records it as unlocked and stages it as a white
 * silhouette, and the first touch plays a timed kick, reveal and return to the select scene. Start
 * collects the unlocked ids, draws among the locked ones, then lets a stored percentage in
 * Constant decide between that draw and a repeat of an owned id. The drawn id is kept in
 * _imageIndex and its object in _currentObj, and startKick's DOTween sequence reads both later.
 * Update must see a touch before startKick runs, and Constant's current character is switched only
 * at the very end of that sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class GachaPlayerController : MonoBehaviour
{
    public GachaBall _ball;

    public Canvas _openCanvas;
    /// <summary>
    /// Indexed by character id minus 2, so entry 0 is id 2; id 1 is the CharacterAnimator on this
    /// object itself.
    /// </summary>
    public List<CharacterAnimator> _character;
    /// <summary>
    /// Full-screen overlays, faded in before the camera and prize are moved and faded out after.
    /// </summary>
    public List<Image> _images;
    public GameObject _iceBlock;
    public PlayerShadowScript _playerShadow;
    public Image _whiteBg;
    public Image _tapToStart;
    public Image _newText;

    /// <summary>
    /// The player's selected character, which performs the kick; for id 1 it is this object's own
    /// CharacterAnimator.
    /// </summary>
    CharacterAnimator _currentAnimator;
    /// <summary>
    /// Object shown as the prize: set in Start for ids 2 and up, or for id 1 when it differs from
    /// the current character, and otherwise set in startKick.
    /// </summary>
    GameObject _currentObj;

    /// <summary>
    /// Drawn character id, from 1 to 11.
    /// </summary>
    int _imageIndex;

    /// <summary>
    /// Cleared on the first touch so that startKick is started only once.
    /// </summary>
    bool _shouldUpdateInput;

    void Start()
    {
        Application.targetFrameRate = Constant.getfps();
        QualitySettings.vSyncCount = 0;

        _shouldUpdateInput = true;

        Animator animatorGacha = GetComponent<Animator>();
        animatorGacha.Play("Idle");

        var seq = DOTween.Sequence();
        float animationTime = 0.5f;
        // 999 loops of 1 s each, so the prompt blinks for about 16 minutes unless a tween kill
        // stops it first.
        seq.SetLoops(999);
        seq.AppendCallback(() =>
        {
        if (_tapToStart != null)
            {
                _tapToStart.enabled = false;
            }
        });
        seq.AppendInterval(animationTime);
        seq.AppendCallback(() =>
        {
        if (_tapToStart != null)
            {
                _tapToStart.enabled = true;
            }
        });
        seq.AppendInterval(animationTime);

        // Overlays and the white flash start fully transparent so that CrossFadeAlpha can later
        // raise them to 1.
        foreach (Image img in _images)
        {
            img.GetComponent<CanvasRenderer>().SetAlpha(0);
        }
        _whiteBg.GetComponent<CanvasRenderer>().SetAlpha(0);

        List<int> arrCheck = new List<int>();

        for (int i = 1; i <= Constant.MAX_NUMBER_CHARACTER; i++)
        {
            if (Constant.isUnlockCharacter(i))
            {
                arrCheck.Add(i);
            }
        }

        // Random.Range with int bounds excludes the maximum, so this first pick is 1 to 11.
        if (arrCheck.Count < Constant.MAX_NUMBER_CHARACTER)
        {
            _imageIndex = UnityEngine.Random.Range(1, 12);
            for (int i = 0; i < arrCheck.Count; i++)
            {
                if (_imageIndex == arrCheck[i])
                {
                    // On a hit, redraws from 2 to 11, and setting i to -1 restarts the scan
                    // against every unlocked id. The loop ends only when the pick is not in
                    // arrCheck, which makes this pick a locked character.
                    _imageIndex = UnityEngine.Random.Range(2, 12);
                    i = -1;
                }
            }
        }
        else
        {
            if (Constant.CHEAT_SELECT_GACHA)
            {
                // With all 11 unlocked, the draw is 1 to 11 under the cheat flag; otherwise the
                // scene leaves before anything is unlocked.
                _imageIndex = UnityEngine.Random.Range(1, 12);
            }
            else
            {
                // Stops the blink loop before leaving, since no locked character remains to draw.
                DOTween.KillAll();
                SceneNavigator.Instance.MoveSceneFade(SceneName.SELECT_SCENE);
                return;
            }
        }
        bool shortcutCharacter = true;
        // From 3 unlocked characters on, this roll decides the pick. percent is 1 to 99. A hit
        // keeps the locked pick above and resets the chance to 30; a miss raises it by 3, e.g. 30,
        // 33, 36, until a hit.
        if (arrCheck.Count >= 3)
        {
            int percent = UnityEngine.Random.Range(1, 100);

            if (percent <= Constant.getPercentAppearNewChar())
            {
                Constant.setPercentAppearNewChar(30);
            }
            else
            {
                shortcutCharacter = false;
                Constant.setPercentAppearNewChar(Constant.getPercentAppearNewChar() + 3);

                // A miss replaces the locked pick with a random unlocked id, so nothing new is
                // gained; the int upper bound excludes Count.
                _imageIndex = arrCheck[UnityEngine.Random.Range(0, arrCheck.Count)];
            }
        }

        // With fewer than 3 unlocked ids no roll happens and the flag stays true, so the locked
        // pick is always flagged as new.
        if (shortcutCharacter)
        {
            Constant.setGetNewChar(true);
        }

        // The unlock is written here, before the player touches the screen.
        Constant.setUnLockCharacter(_imageIndex, true);
        print("Unlock character have index " + _imageIndex);
        for (int i = 0; i < _character.Count; i++)
        {
            var character = _character[i];
            // Id to index: for _imageIndex 5 the entry at index 3 is staged, while id 1 matches no
            // entry and every entry is hidden.
            if (_imageIndex - 2 == i)
            {
                _currentObj = character.gameObject;
                character.gameObject.SetActive(true);

                character.transform.localScale *= 3;

                character.gameObject.transform.position = new Vector3(1.39f, 1.36f, 34.43f);
                character.transform.eulerAngles = new Vector3(character.transform.eulerAngles.x, 120, character.transform.eulerAngles.z);
                // Only children tagged WHITE_ENEM stay active, which gives the silhouette look
                // until the reveal in startKick flips them.
                foreach (GameObject g in character.gameObject.GetChildren())
                {
                    if (g != null)
                    {
                        if (g.tag == TagName.WHITE_ENEM)
                        {
                            g.SetActive(true);
                        }
                        else
                        {
                            g.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                character.gameObject.SetActive(false);
            }
        }

        _currentAnimator = null;
        int currentCharacter = Constant.getCurrentCharacter();
        if (currentCharacter != 1)
        {
            _currentAnimator = _character[currentCharacter - 2];
        }
        else
        {
            _currentAnimator = GetComponent<CharacterAnimator>();
        }

        // The kicker is placed at this object's pose; when the pick equals the current character,
        // this replaces the display pose set by the loop above.
        _currentAnimator.gameObject.SetActive(true);
        _currentAnimator.transform.position = transform.position;
        _currentAnimator.transform.rotation = transform.rotation;

        _playerShadow._target = _currentAnimator.transform;
        _playerShadow.gameObject.SetActive(true);

        // For ids 2 and up, this object is lowered by 2 units and the kicker's scale is set
        // outright to 0.01, replacing any ×3 applied by the loop.
        if (currentCharacter != 1)
        {
            transform.AddPositionY(-2f);
            _currentAnimator.transform.localScale = new Vector3(.01f, .01f, .01f);
        }


        // The picked id equals the kicker, so it keeps its normal look here and is moved to the
        // display spot later in startKick.
        if (_imageIndex == Constant.getCurrentCharacter())
        {
            foreach (GameObject g in _currentAnimator.gameObject.GetChildren())
            {
                if (g != null)
                {
                    if (g.tag == TagName.WHITE_ENEM)
                    {
                        g.SetActive(false);
                    }
                    else
                    {
                        g.SetActive(true);
                    }


                }
            }
        }
        else if (_imageIndex == 1)
        {
            // Id 1 was drawn while another character kicks: this object itself becomes the prize,
            // with its x and z rotation copied from the kicker.
            _currentObj = gameObject;

            _currentObj.gameObject.SetActive(true);

            _currentObj.transform.localScale *= 3;

            _currentObj.gameObject.transform.position = new Vector3(1.39f, 1.36f, 34.43f);
            _currentObj.transform.eulerAngles = new Vector3(_currentAnimator.transform.eulerAngles.x, 120, _currentAnimator.transform.eulerAngles.z);
            foreach (GameObject g in _currentObj.gameObject.GetChildren())
            {
                if (g != null)
                {
                    if (g.tag == TagName.WHITE_ENEM)
                    {
                        g.SetActive(true);
                    }
                    else
                    {
                        g.SetActive(false);
                    }
                    // Always true inside this branch: each non-null child is scaled ×3 and the
                    // whole object is lowered another 0.25, so four children drop it by 1.0.
                    if (_imageIndex == 1)
                    {
                        g.transform.localScale *= 3;
                        _currentObj.gameObject.transform.AddPositionY(-0.25f);
                    }
                }
            }
        }

        _currentAnimator.ilde();
    }

    /// <summary>
    /// Plays the kick-to-reveal timeline as one DOTween sequence. The coroutine only adds the 0.25
    /// s start delay, and its final 1 s wait holds nothing back because the sequence runs on its
    /// own. The sequence steps add up to about 5.3 s before the scene change.
    /// </summary>
    IEnumerator startKick()
    {
        yield return new WaitForSeconds(0.25f);
        var seq = DOTween.Sequence();
        if (_currentAnimator == null)
        {
            // Both targets are computed when they are appended, from the starting z: for z 10 the
            // kicker moves to 9.5 and then to 10.25.
            seq.Append(transform.DOMoveZ(transform.position.z - 0.5f, 0.35f));
            seq.Append(transform.DOMoveZ(transform.position.z + 0.25f, 0.15f));
        }
        else
        {
            seq.Append(_currentAnimator.transform.DOMoveZ(_currentAnimator.transform.position.z - 0.5f, 0.35f));
            seq.Append(_currentAnimator.transform.DOMoveZ(_currentAnimator.transform.position.z + 0.25f, 0.15f));
        }
        seq.AppendCallback(() =>
        {
            SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_KICK);
            _ball.transform.DOMoveZ(7.03f, 0.5f);
            // 1080 degrees is three turns; FastBeyond360 keeps the full turns instead of taking
            // the shortest path.
            _ball.transform.DORotate(new Vector3(1080, 0, 0), 1, RotateMode.FastBeyond360);
        });
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() =>
        {
            SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_HIT_2);

            _ball.transform.DOMove(new Vector3(1.58f, 0.55f, 5.72f), 1);
        });
        // Waits only 0.35 s of the ball's 1 s move before the overlays start fading in.
        seq.AppendInterval(0.35f);
        seq.AppendCallback(() =>
        {
            foreach (Image img in _images)
            {
                img.gameObject.SetActive(true);
                img.CrossFadeAlpha(1, 0.25f, true);
            }
        });
        seq.AppendInterval(0.25f);
        seq.AppendCallback(() =>
        {
            // Moves the kicker to the display spot while the overlays are opaque; for id 1, each
            // child is scaled ×3 and the object is lowered 0.25 per child.
            if (_imageIndex == Constant.getCurrentCharacter())
            {
                _currentObj = _currentAnimator.gameObject;

                _currentAnimator.gameObject.SetActive(true);

                _currentAnimator.transform.localScale *= 3;

                _currentAnimator.gameObject.transform.position = new Vector3(1.39f, 1.36f, 34.43f);
                _currentAnimator.transform.eulerAngles = new Vector3(_currentAnimator.transform.eulerAngles.x, 120, _currentAnimator.transform.eulerAngles.z);
                foreach (GameObject g in _currentAnimator.gameObject.GetChildren())
                {
                    if (g != null)
                    {
                        if (g.tag == TagName.WHITE_ENEM)
                        {
                            g.SetActive(true);
                        }
                        else
                        {
                            g.SetActive(false);
                        }
                        if (_imageIndex == 1)
                        {
                            g.transform.localScale *= 3;
                            _currentAnimator.gameObject.transform.AddPositionY(-0.25f);
                        }
                    }
                }
            }

            // The camera jumps to face the display spot at z 34.43.
            Camera.main.transform.position = new Vector3(0f, 1.64f, 34.40f);
            Camera.main.transform.eulerAngles = new Vector3(5.95f, -90, 0);
        });
        seq.AppendInterval(0.25f);
        seq.AppendCallback(() =>
        {
            foreach (Image img in _images)
            {
                img.CrossFadeAlpha(0, 0.25f, true);
            }
        });
        seq.AppendInterval(0.2f);
        seq.AppendCallback(() =>
        {
            Animator iceAnimator = _iceBlock.gameObject.GetComponent<Animator>();
            iceAnimator.Play("breakVer2");
            SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_CRASH_GLASS);
        });
        seq.AppendInterval(0.0f);
        seq.AppendCallback(() =>
        {
        });

        seq.AppendInterval(0.5f);
        seq.AppendCallback(() =>
        {
            _whiteBg.gameObject.SetActive(true);
            _whiteBg.CrossFadeAlpha(1, 0.25f, true);
        });
        seq.AppendInterval(0.15f);
        seq.AppendCallback(() =>
        {
            _iceBlock.SetActive(false);
        });
        seq.AppendInterval(0.2f);
        // Flips the silhouette, hiding WHITE_ENEM children and showing the rest, so the character
        // is revealed while the white flash is at full alpha.
        seq.AppendCallback(() =>
        {
            _iceBlock.SetActive(false);
            foreach (GameObject g in _currentObj.GetChildren())
            {
                if (g != null)
                {
                    if (g.tag == TagName.WHITE_ENEM)
                    {
                        g.SetActive(false);
                    }
                    else
                    {
                        g.SetActive(true);
                    }
                }
            }
            _openCanvas.gameObject.SetActive(true);
            // Reads the flag that Start sets when the locked pick is kept; Start sets it only to
            // true and never clears it.
            if (Constant.isGetNewChar())
            {
                _newText.gameObject.SetActive(true);
            }
            else
            {
                _newText.gameObject.SetActive(false);
            }
        });
        seq.AppendInterval(0.2f);
        seq.AppendCallback(() =>
        {
            _whiteBg.CrossFadeAlpha(0, 0.25f, true);
        });
        seq.AppendInterval(0.2f);
        seq.AppendCallback(() =>
        {
            SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_GET);
            _currentObj.GetComponent<CharacterAnimator>().jump();
        });

        seq.AppendInterval(2);
        seq.AppendCallback(() =>
        {
            // Only now is the drawn id made current, after the previous one is stored as last
            // used.
            Constant.setLastUseCharacter(Constant.getCurrentCharacter());
            Constant.setCurrentCharacter(_imageIndex);

            SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade(SceneName.SELECT_SCENE);
        });

        yield return new WaitForSeconds(1);
    }
    // Update is called once per frame
    void Update()
    {
        // Only a touch in its Began phase counts. KillAll stops the blink loop before the reveal
        // sequence is built, so that sequence is not affected.
        if (_shouldUpdateInput)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    DOTween.KillAll();
                    _tapToStart.enabled = false;
                    _shouldUpdateInput = false;
                    StartCoroutine(startKick());
                }
            }
        }
    }
}
