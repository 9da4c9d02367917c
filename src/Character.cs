/*
 * Drives one character model's Animator for the title and selection screens. Awake plays Idle and
 * then disables the animator, so the model stays frozen in its first pose. Start turns animation
 * back on only for index 1, or for index 2 once it is unlocked. jump and jumpWithOut enable the
 * animator, set its speed to 2.3, move the model to a fixed height and set the flag that makes
 * Update force a uniform scale. idle puts back the height that jump recorded.
 */
using UnityEngine;

public class Character : MonoBehaviour {
	public int index;
	public Vector3 _currentPosition;
	private Animator _animator;
	/// <summary>
	/// Set only by jump and read by idle; after jumpWithOut alone, idle uses the last jump's value,
	/// or 0 if jump never ran.
	/// </summary>
	private float _startY;
	public bool _shoulSetMaxScale;
	public float _maxScale;

	void Awake(){
		_animator = GetComponent<Animator> ();
		_animator.Play("Idle");
		// Disabling right after Play leaves the first Idle frame on screen without animating it.
		_animator.enabled = false;
	}

	void Start() {
		_shoulSetMaxScale = false;

		if (index == 1) {
			_animator.enabled = true;
			_animator.Play("Idle");
		}

		// For an index with no saved entry, isUnlockCharacter writes a locked entry and returns
		// false.
		if (index == 2 && Constant.isUnlockCharacter(index)) {
			_animator.enabled = true;
			_animator.Play("Idle");
		}
    }

    void Update() {
		// Only Start clears this flag, so after any jump the scale is reapplied every frame.
		if (_shoulSetMaxScale) {
			transform.localScale = new Vector3(_maxScale, _maxScale, _maxScale);
		}
	}

    /// <summary>
    /// Runs in the editor, caching the position set there.
    /// </summary>
    void OnValidate() {
        _currentPosition = transform.position;
    }

	public void jump(string jumpName){
		_animator.enabled = true;

		// Read before the position changes below, so idle can return to the original height.
		_startY = transform.position.y;
		_shoulSetMaxScale = true;
		_animator.speed = 2.3f;

		if ( index == 1 || index == 2 ) {
			transform.position = new Vector3 (transform.position.x, 0.75f, transform.position.z);
		}
		else {
			transform.position = new Vector3 (transform.position.x, 1.22f, transform.position.z);
		}
		_animator.Play(jumpName);
	}

	public void jumpWithOut(string jumpName){
		_animator.enabled = true;

        transform.position = new Vector3(transform.position.x, 1.2f, transform.position.z);
		_shoulSetMaxScale = true;
		_animator.speed = 2.3f;

		_animator.Play(jumpName);
	}

	public void idle(){
		_animator.enabled = true;

		transform.position = new Vector3 (transform.position.x, _startY, transform.position.z);
		_animator.Play("Idle");
	}
}
