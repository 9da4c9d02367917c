/*
 * Runs a horizontally scrolling character picker whose characters are indexed 1 to 11 and wrap
 * around. Start swaps the scene's placeholder objects for prefab instances at the same positions,
 * centred on the current character. Each frame Update scales characters by their distance from x =
 * 0, recycles any that scroll past the bounds to the other end, shows the start or lock button for
 * the middle one, and then either reads touch input or animates a pending button step.
 * _canTapButton is the shared gate: buttons and touch input act only while it is true, and every
 * movement clears it until the row settles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class SelectCharacterController : MonoBehaviour
{
    /// <summary>
    /// Index n is built from _prefapsInstance[n - 1], so that list needs at least this many
    /// entries.
    /// </summary>
    private const int MAX_NUMBER_CHARACTER = 11;
    /// <summary>
    /// The x gap between neighbours and also the distance moved by one next or previous step.
    /// </summary>
    private const float DISTANCE_BETWEEN_CHARACTER = 2f;
    /// <summary>
    /// updateScale blends between MIN_SCALE at |x| of 2 or more and MAX_SCALE at x = 0.
    /// </summary>
    private const float MIN_SCALE = 0.015f;
    private const float MAX_SCALE = 0.034f;
    /// <summary>
    /// A character whose x passes either bound is destroyed and recreated at the opposite end of
    /// the row.
    /// </summary>
    private const float MIN_X = -5.15f;
    private const float MAX_X = 5.15f;
    private const float SCALE_MIN_POS_LEFT = -2.18f;
    private const float SCALE_MIN_POS_RIGHT = 2f;
    private const float ROTATION = -160f;
    private const float CENTER_SCREEN_POSITION = 0f;
    /// <summary>
    /// Used both as the smallest release movement that starts a glide and as the glide speed at
    /// which it stops.
    /// </summary>
    private const float MIN_MOVE_VALUE = 0.05f;
    private const float MAX_MOVE_SPEED = 2f;
    private const float X_DIS_NEED = -7f;
    private const float ROTATION_ON_THE_ICE = -15f;
    private const float FACTOR_SCALE_ON_THE_ICE = 0.9f;
    private const float FACTOR_SCALE_ICE = 0.85f;
	private const float _durationButton = 0.35f;

	public ButtonAssistant _start;
	public ButtonAssistant _previous;
	public ButtonAssistant _next;
	public ButtonAssistant _back;
    public GameObject _lockButton;
    public Image _newImage;

	/// <summary>
	/// The current character at scene load; the new badge shows only while this character sits in
	/// the middle slot.
	/// </summary>
	private int _currentCharIndex;

	/// <summary>
	/// Kept in left-to-right order; Start and removeAnCreateCharacterByPosition rely on the first
	/// and last entries being the row's ends.
	/// </summary>
	public List<GameObject> _characters;
	public List<GameObject> _prefapsInstance;

	/// <summary>
	/// Set by setMoveBackObj to the character nearest x = 0.
	/// </summary>
	private GameObject _currentMiddleObj;

	/// <summary>
	/// Overwritten on every Moved touch, so each drag step uses the movement since the previous
	/// event.
	/// </summary>
	private Vector3 _touchBeganPostion;
	private bool _shouldRunSmooth;
	private bool _shouldMoveBack;
	/// <summary>
	/// Per-frame glide distance, decayed 1% each frame.
	/// </summary>
	private float _globalDeltaMove;

    /// <summary>
    /// Set once a character is chosen, freezing the picker while the exit animation runs.
    /// </summary>
    private bool _stopUpdate;
    private bool _canTapButton;

    /// <summary>
    /// Remaining distance of a button step, positive to the right.
    /// </summary>
    private float _moveValue;

    private void Start()
    {

        // vSyncCount must be 0 for targetFrameRate to take effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = Constant.getfps();
        float byDefaultRatio = 1.775f;
        float currentRatio = (float) Screen.height / (float) Screen.width;
        // Example: a ratio of 1.775 gives outsize 0 and size 5; a ratio of 2.2167 gives (1.775 -
        // 2.2167) / -0.4417 = 1 and size 4. Clamping to 1 keeps the size at 4 or more.
        float outsize = Mathf.Abs((byDefaultRatio - currentRatio) / -0.4416666f);
        outsize = Mathf.Min(1, outsize);
        Camera.main.orthographicSize = 5 - outsize;


        _currentCharIndex = Constant.getCurrentCharacter();

        if (Constant.isGetNewChar())
        {
            _newImage.gameObject.SetActive(true);
        }
        else
        {
            _newImage.gameObject.SetActive(false);
        }

        _stopUpdate = false;
        _canTapButton = true;
        _shouldRunSmooth = false;
        _shouldMoveBack = false;
        // Hidden here; checkButtonDepenseMiddle decides each frame whether to show it.
        _lockButton.SetActive(false);

		// Each handler first checks _canTapButton, so taps during any motion are ignored.
		_start.onClick += () =>
		{
			onStartTouch();
		};

		_previous.onClick += () =>
		{
			previousCharacterTouch();
		};

		_next.onClick += () =>
		{
			nextCharacterTouch();
		};

		_back.onClick += () =>
		{
            onBackTouch();
		};

        int currentChar = Constant.getCurrentCharacter();

        // The offsets start at -(Count / 2) rounded down. With 5 placeholders and current
        // character 1, the offsets -2 to 2 give indices 10, 11, 1, 2, 3, so the current one lands
        // in the middle.
        int currentIndex = -1 * (int)(_characters.Count / 2f);
        List<int> indexChars = new List<int>();
        List<Vector3> lisPositions = new List<Vector3>();
		for (int i = 0, n = _characters.Count; i < n; i++)
		{
			
            // Adding MAX_NUMBER_CHARACTER keeps the modulo non-negative, and a result of 0 is
            // mapped to 11, so indices stay in 1..11.
            int index = (currentChar + (currentIndex++) + MAX_NUMBER_CHARACTER) % MAX_NUMBER_CHARACTER;

        	if (index == 0)
			{
                index = MAX_NUMBER_CHARACTER;
			}
            indexChars.Add(index);

			GameObject character = _characters[i];

            lisPositions.Add(character.transform.position);
            // The placeholder is removed from the list, so i and n are stepped back; the loop
            // keeps taking element 0 until the list is empty, with positions recorded in their
            // original order.
            _characters.Remove(character);
            Destroy(character.gameObject);
            Destroy(character);
            i--;
            n--;
		}

        for (int i = 0; i < indexChars.Count; i++)
        {
            var position = lisPositions[i];
            int number = indexChars[i];
            if (number > MAX_NUMBER_CHARACTER)
            {
                number = 1;
            }
            // The instance is parented to this object.
            var character = Instantiate(_prefapsInstance[number - 1], transform);

            // Later code identifies characters only through this index, not by the prefab.
            character.gameObject.GetComponent<Character>().index = number;

            character.transform.localScale = new Vector3(MIN_SCALE, MIN_SCALE, MIN_SCALE);
            character.transform.eulerAngles = new Vector3(0, ROTATION, 0);

            // For a locked character, lock-tagged children are shown and scaled by 0.9. All other
            // children are scaled by 0.9 × 0.85 = 0.765, shifted -7 in local x and tilted -15
            // degrees about z.
            if (!Constant.isUnlockCharacter(number))
            {
                foreach (var child in character.GetChildren())
                {
                    if (child.tag == TagName.LOCK_SELECT)
                    {
                        child.SetActive(true);
						child.transform.localScale = child.transform.localScale * FACTOR_SCALE_ON_THE_ICE;
                    }
                    else
                    {
                        child.transform.localScale = child.transform.localScale * FACTOR_SCALE_ON_THE_ICE * FACTOR_SCALE_ICE;
                        child.transform.AddLoacalPositionX(X_DIS_NEED);
                        child.transform.eulerAngles = new Vector3(child.transform.eulerAngles.x, child.transform.eulerAngles.y, ROTATION_ON_THE_ICE);
                    }
                }
            }

            // Appending in the same order as the saved positions keeps the list in left-to-right
            // order.
            _characters.Add(character);

            character.transform.position = new Vector3(position.x, position.y, position.z);
        }
    }

    private void onBackTouch()
    {
		if (!_canTapButton)
		{
			return;
		}
        // Restores the last character that was played, so browsing without starting leaves the
        // selection unchanged.
        Constant.setCurrentCharacter(Constant.getLastUseCharacter());
		_canTapButton = false;
	    string nameScene = SceneNavigator.Instance.BeforeSceneName;
	    // Returning from the gacha scene goes to the result scene instead.
	    if (nameScene == SceneName.GACHA_SCENE)
	    {
	        nameScene = SceneName.RESULT;
	    }
        SceneNavigator.Instance.MoveSceneFade(nameScene);
    }

    private void onStartTouch()
    {
		if (!_canTapButton)
		{
			return;
		}

		_canTapButton = false;

		SEManager.Instance.PlaySE(AudioName.SE_SELECT, 0f, 1f, 1f);
        // The selected character is the one nearest x = 0, not the list's middle slot.
        setMoveBackObj();
        int index = _currentMiddleObj.GetComponent<Character>().index;

        if (!Constant.isUnlockCharacter(index))
        {
            return;
        }

        // From here Update stops, so this character's position and scale stay as they are.
        _stopUpdate = true;
        Constant.setCurrentCharacter(index);
        Constant.setLastUseCharacter(index);

        if (Constant.CHEAT_SELECT_GACHA)
        {
            foreach (var child in _currentMiddleObj.GetChildren())
            {
                if (child.tag == TagName.LOCK_SELECT)
                {
                    child.SetActive(false);
                }
            }
        }

        foreach (var character in _characters)
        {
            if (character.GetComponent<Character>().index != index)
            {
                character.SetActive(false);
            }
            else
            {
                // Stores the character's current x scale and sets the flag on its Character
                // component.
                character.gameObject.GetComponent<Character>()._maxScale = character.transform.localScale.x;
                character.gameObject.GetComponent<Character>()._shoulSetMaxScale = true;
            }
        }

        // _canTapButton stays false, so no other button can act while the exit sequence runs.
        StartCoroutine(gameEndAction());
    }

    IEnumerator gameEndAction()
    {
        // Timeline: a 0.25 s wait, then the jump, then after 0.75 s a 1 s move to x = -10. The
        // title fade starts 0.75 s into that move.
        yield return new WaitForSeconds(0.25f);
        string nameJump = "jump_loop_1";
        // Characters 6 to 8 use the second jump animation; all others use the first.
        if (Constant.getCurrentCharacter() >= 6
            && Constant.getCurrentCharacter() <= 8)
        {
            nameJump = "jump_loop_2";
        }
        Character character = _currentMiddleObj.GetComponent<Character>();
        character.jump(nameJump);

        yield return new WaitForSeconds(0.75f);
        character.transform.DOMoveX(-10f, 1f);
        yield return new WaitForSeconds(0.75f);
        SceneNavigator.Instance.MoveSceneFade(SceneName.TITLE);
    }

    private void nextCharacterTouch()
    {
		if (!_canTapButton)
		{
			return;
		}
		_canTapButton = false;

		SEManager.Instance.PlaySE(AudioName.SE_BUTTON, 0f, 1f, 1f);
		// A negative value moves the row left, bringing the character on the right to the centre;
		// Update applies the movement.
		_moveValue = -DISTANCE_BETWEEN_CHARACTER;
    }

    private void previousCharacterTouch()
    {
		if (!_canTapButton)
		{
			return;
		}
		_canTapButton = false;

		SEManager.Instance.PlaySE(AudioName.SE_BUTTON, 0f, 1f, 1f);
		_moveValue = DISTANCE_BETWEEN_CHARACTER;
    }

	private void checkButtonDepenseMiddle()
	{
		// The slot is chosen by list position, not by x. With 5 entries, (int)(2.5 + 0.5) = 3
		// selects element 2; with 4 entries, (int)2.5 = 2 selects element 1.
		int number = (int)((_characters.Count / 2f) + 0.5f);
		int index = _characters[number - 1].GetComponent<Character>().index;
	    // The badge is only updated while the new-character flag is set.
	    if (Constant.isGetNewChar())
	    {
	        if (index == _currentCharIndex)
	        {
                _newImage.gameObject.SetActive(true);
	        }
	        else
	        {
                _newImage.gameObject.SetActive(false);
	        }
	    }

		if (Constant.isUnlockCharacter(index))
		{
			_start.gameObject.SetActive(true);
            _lockButton.SetActive(false);
		}
		else
		{
			_start.gameObject.SetActive(false);
            _lockButton.SetActive(true);

		}
	}

    /// <summary>
    /// Scaling and recycling run before the buttons are checked, so the button state reflects this
    /// frame's row.
    /// </summary>
    private void Update()
    {
        if (_stopUpdate)
        {
            return;
        }
        updateScale();
        removeAnCreateCharacterByPosition();
		checkButtonDepenseMiddle();
		if (_canTapButton)
		{
		    updateInput();
		}
		else
		{
            // Each frame moves a fraction 2 × deltaTime / 0.35 of the remaining distance, giving
            // an easing curve. At 60 fps about 9.5% is moved per frame, so the first frame of a
            // 2-unit step moves about 0.19.
            float deltaMove = _moveValue * DISTANCE_BETWEEN_CHARACTER * Time.deltaTime / _durationButton;
		    _moveValue -= deltaMove;
		    foreach (var character in _characters)
		    {
		        character.transform.AddPositionX(deltaMove);
                // The tap gate reopens once less than 0.01 of the step remains.
                if (Mathf.Abs(_moveValue) <= 0.01f)
                {
                    _canTapButton = true;
                }
            }
		}
    }

    private void updateScale()
    {
        foreach (var character in _characters)
        {
            // Example: x = 1 gives factor 0.5 and scale 0.015 + 0.019 × 0.5 = 0.0245, while any
            // |x| of 2 or more gives MIN_SCALE.
            var disX1 = Mathf.Abs(character.transform.position.x);
            var disX2 = Mathf.Abs(character.transform.position.x);

            var minDis = Mathf.Min(disX1, disX2);
            var maxDis = Mathf.Abs(-2f);
			var factorScale = 1 - minDis / maxDis;

			factorScale = Mathf.Max(factorScale, 0);
			factorScale = Mathf.Min(factorScale, 1);

			float resultScale = MIN_SCALE + (MAX_SCALE - MIN_SCALE) * factorScale;

            var index = character.GetComponent<Character>().index;

            // Character 1, and character 2 once unlocked, scale their children from 1 to 2.26
            // instead of the root. Children tagged WHITE_ENEM or LOCK_SELECT are left unscaled.
            if (index == 1)
            {
			    const float MAX_SCALE_IN_ICE = 2.26f;
			    const float MIN_SCALE_IN_ICE = 1f;
			    float result_2 = MIN_SCALE_IN_ICE + (MAX_SCALE_IN_ICE - MIN_SCALE_IN_ICE) * factorScale;
			    foreach (var child in character.GetChildren())
			    {
			        if (child.tag != TagName.WHITE_ENEM && child.tag != TagName.LOCK_SELECT)
			        {
						child.transform.localScale = new Vector3(result_2, result_2, result_2);
			        }
			    }
			}

            else if (index == 2 && Constant.isUnlockCharacter(2) == true)
            {
                const float MAX_SCALE_IN_ICE = 2.26f;
                const float MIN_SCALE_IN_ICE = 1f;
                float result_2 = MIN_SCALE_IN_ICE + (MAX_SCALE_IN_ICE - MIN_SCALE_IN_ICE) * factorScale;
                foreach (var child in character.GetChildren())
                {
                    if (child.tag != TagName.WHITE_ENEM && child.tag != TagName.LOCK_SELECT)
                    {
                        child.transform.localScale = new Vector3(result_2, result_2, result_2);
                    }
                }
            }
            else
            {
				character.transform.localScale = new Vector3(resultScale, resultScale, resultScale);
			}
		}
	}

	private void removeAnCreateCharacterByPosition()
	{
        // At most one character is recycled per call: each loop returns after its first
        // replacement, and the right-side loop runs only if nothing passed the left bound.
        for(int i = 0; i < _characters.Count; i++)
        {
            var character = _characters[i];

            if (character.transform.position.x < MIN_X)
            {
                // The last entry's index and position are read before removal. The new character
                // gets the next index (11 wraps to 1) and is placed 2 units to its right.
                var index = _characters[_characters.Count - 1].GetComponent<Character>().index;
                var lastPos = _characters[_characters.Count - 1].transform.position;

                _characters.Remove(character);
                Destroy(character.gameObject);
                Destroy(character);

                var number = index + 1;
                if (number > MAX_NUMBER_CHARACTER)
                {
                    number = 1;
                }

                var newChar = Instantiate(_prefapsInstance[number - 1], transform);

                newChar.gameObject.GetComponent<Character>().index = number;

                newChar.transform.localScale = new Vector3(MIN_SCALE, MIN_SCALE, MIN_SCALE);
                newChar.transform.eulerAngles = new Vector3(0, ROTATION, 0);
                if (!Constant.isUnlockCharacter(number))
                {
                    foreach (var child in newChar.GetChildren())
                    {
                        if (child.tag == TagName.LOCK_SELECT)
                        {
                            child.SetActive(true);
							child.transform.localScale = child.transform.localScale * FACTOR_SCALE_ON_THE_ICE;
                        }
                        else
                        {
                            child.transform.localScale = child.transform.localScale * FACTOR_SCALE_ON_THE_ICE * FACTOR_SCALE_ICE;
                            child.transform.AddLoacalPositionX(X_DIS_NEED);
                            child.transform.eulerAngles = new Vector3(child.transform.eulerAngles.x, child.transform.eulerAngles.y, ROTATION_ON_THE_ICE);
                        }
                    }
                }



                _characters.Add(newChar);

                newChar.transform.position = new Vector3(lastPos.x + DISTANCE_BETWEEN_CHARACTER, lastPos.y, lastPos.z);
				return;
			}
		}

        for (int i = 0; i < _characters.Count; i++)
        {
            var character = _characters[i];

            if (character.transform.position.x > MAX_X)
            {
                // This mirrors the left-side case: the new character takes the index before the
                // first entry (1 wraps to 11), is inserted at the front, and is placed 2 units
                // left of it. The list size stays constant.
                var index = _characters[0].GetComponent<Character>().index;
                var firstCharPos = _characters[0].transform.position;

                _characters.Remove(character);
                Destroy(character.gameObject);
                Destroy(character);

                var number = index - 1;
                if (number <= 0)
                {
                    number = MAX_NUMBER_CHARACTER;
                }

                var newChar = Instantiate(_prefapsInstance[(number - 1)], transform);

                newChar.gameObject.GetComponent<Character>().index = number;

                newChar.transform.localScale = new Vector3(MIN_SCALE, MIN_SCALE, MIN_SCALE);
                newChar.transform.eulerAngles = new Vector3(0, ROTATION, 0);
                if (!Constant.isUnlockCharacter(number))
                {
                    foreach (var child in newChar.GetChildren())
                    {
                        if (child.tag == TagName.LOCK_SELECT)
                        {
                            child.SetActive(true);
							child.transform.localScale = child.transform.localScale * FACTOR_SCALE_ON_THE_ICE;
                        }
                        else
                        {
                            child.transform.localScale = child.transform.localScale * FACTOR_SCALE_ON_THE_ICE * FACTOR_SCALE_ICE;
                            child.transform.AddLoacalPositionX(X_DIS_NEED);
                            child.transform.eulerAngles = new Vector3(child.transform.eulerAngles.x, child.transform.eulerAngles.y, ROTATION_ON_THE_ICE);
                        }
                    }
                }



                _characters.Insert(0, newChar);
                newChar.transform.position = new Vector3(firstCharPos.x - DISTANCE_BETWEEN_CHARACTER, firstCharPos.y, firstCharPos.z);
				return;
			}
		}
	}

	/// <summary>
	/// Handles three modes in turn: snap-back to centre, touch drag, and post-release glide.
	/// Snap-back takes priority and blocks touch input until it finishes.
	/// </summary>
	private void updateInput()
	{
		if (_shouldMoveBack)
		{
			var currentMiddlePos = _currentMiddleObj.transform.position;
			float deltaPosX = currentMiddlePos.x;

			deltaPosX *= -1;

			// Once within 0.075, the row jumps the exact remainder and the buttons reopen. Until
			// then, each frame moves deltaPosX × deltaTime / 0.3 of the remaining distance.
			if (Mathf.Abs(deltaPosX) <= 0.075f)
			{
				_canTapButton = true;
				_shouldMoveBack = false;
				foreach (var character in _characters)
				{
					character.transform.AddLoacalPositionX(deltaPosX);
				}
			}
			else
			{
				const float duration = 0.3f;
				var resultMove = deltaPosX * Time.deltaTime / duration;
				foreach (var character in _characters)
				{
					character.transform.AddPositionX(resultMove);
				}
			}
		}
		else
		{
            if (Input.touchCount > 0)
		    {
		        Touch theTouch = Input.GetTouch(0);

		        // A new touch cancels any running glide.
		        if (theTouch.phase == TouchPhase.Began)
		        {
		            _touchBeganPostion = Camera.main.ScreenToWorldPoint(theTouch.position);
		            _shouldRunSmooth = false;
		        }

		        if (theTouch.phase == TouchPhase.Moved)
		        {
		            Vector3 endTouchPostion = Camera.main.ScreenToWorldPoint(theTouch.position);
		            var deltaMove = endTouchPostion.x - _touchBeganPostion.x;
		            _touchBeganPostion = endTouchPostion;

		            foreach (var character in _characters)
		            {
		                character.transform.AddPositionX(deltaMove);
		            }
		        }

		        // The release delta is measured from the last Moved event, so it acts as the flick
		        // speed. Either way the buttons stay locked until the row settles.
		        if (theTouch.phase == TouchPhase.Ended)
		        {
		            var endTouchPos = Camera.main.ScreenToWorldPoint(theTouch.position);
		            var finalDeltaMove = endTouchPos.x - _touchBeganPostion.x;
		            if (Mathf.Abs(finalDeltaMove) >= MIN_MOVE_VALUE)
		            {
		                _canTapButton = false;
		                _shouldRunSmooth = true;
		                _globalDeltaMove = finalDeltaMove;
		            }
		            else
		            {
		                _canTapButton = false;
                        setMoveBackObj();
		                _shouldMoveBack = true;
		            }
		        }
		    }

		    if (_shouldRunSmooth)
		    {
		        // The decay is per frame, not per second. From 0.5 it takes about 229 frames
		        // (0.99^229 ≈ 0.1) to reach 0.05, which is about 3.8 s at 60 fps.
		        _globalDeltaMove *= 0.99f;
		        foreach (var character in _characters)
		        {
		            character.transform.AddPositionX(_globalDeltaMove);
		        }

		        if (Mathf.Abs(_globalDeltaMove) <= MIN_MOVE_VALUE)
		        {
		            _shouldRunSmooth = false;
		            _globalDeltaMove = 0;
		            // After the glide, the character nearest the centre becomes the snap-back
		            // target.
		            _shouldMoveBack = true;
                    setMoveBackObj();
		        }
		    }
		}
	}

	/// <summary>
	/// A linear scan for the smallest |x|; on a tie, the earlier entry wins. It reads
	/// _characters[0], so the list must not be empty.
	/// </summary>
	private void setMoveBackObj()
	{
        float minDis = Mathf.Abs(_characters[0].transform.position.x);
        _currentMiddleObj = _characters[0];

	    foreach (var character in _characters)
	    {
            var dis = Mathf.Abs(character.transform.position.x);
            if (minDis > dis)
            {
                minDis = dis;
                _currentMiddleObj = character;
            }
	    }
	}

    private void OnDestroy()
    {
        // Clearing the flag here means the new badge shows only on the first visit after a
        // character is obtained.
        Constant.setGetNewChar(false);
    }
}
