/*
 * Moves the player sideways on a gameplay stage and ends the run. Each tap or Space press flips
 * the facing and the sign of AcceleroMeter, and updatePlayer integrates Velocity from it, clamps
 * it and shifts the transform. Touching an ENEMY-tagged object or dropping 0.05 below the start
 * height sets the shared ManagerGame.isGamEnd flag. From then on Update skips input and, after a
 * collision, runs updateGameEnd to slide the player back. Both paths reach GameManager.End through
 * changeSceneEnd, which lets only the first call through.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour {

	public int Index { get; set; }
	public float Speed;
	public float AcceleroMeter;
	public float Velocity;

	/// <summary>
	/// Velocity caps as fractions of |Speed|: positive Velocity is capped by _factorMoveLeftToRight
	/// and negative by _factorMoveRightToLeft, so with Speed 5 and the Start values the range is -4
	/// to 2.6.
	/// </summary>
	private float _factorMoveLeftToRight = 1f;	
	private float _factorMoveRightToLeft = 1f;	

	private ActionName _actionsName;

	private bool _isDie;

    /// <summary>
    /// Height recorded in Start; being more than 0.05 below it counts as a fall in both
    /// updatePlayer and updateGameEnd.
    /// </summary>
    private float _startY;
	[HideInInspector]
	public bool _isMoveLeft;

    private Animator _animator;
    private Rigidbody _rigidBody;
    public bool _shouldRemoveShadow = false;
    
    private float _baseFactor;

    /// <summary>
    /// _directionTurnOut is an X/Z velocity that updateGameEnd consumes and decays, and Update
    /// calls updateGameEnd only while _shouldTurnOut is set.
    /// </summary>
    private bool _shouldTurnOut = false;
    private Vector2 _directionTurnOut;
    private bool _shouldPlayFallSound = true;

    private float _leftRotate;
    private float _rightRotate;

    /// <summary>
    /// Set to (1, 0) in Start and never changed, so updatePlayer moves only along world X.
    /// </summary>
    private Vector2 _directMove;
	
    public bool getIsDead()
    {
        return _isDie;
    }

    private CapsuleCollider _collider;

    void OnCollisionEnter(Collision collision) 
	{
		if (_isDie || SingletonMonoBehaviour<ManagerGame>.Instance.isGamEnd || _rigidBody == null) {
			return;
		}
        if (collision.gameObject.tag == TagName.ENEMY)
		{
			_ball.shouldRotate = false;
			_isDie = true;
            Camera.main.transform.DOShakeRotation(0.5f, 3f, 99, 99);
            DOTween.Kill(transform);
			SingletonMonoBehaviour<ManagerGame>.Instance.isGamEnd = true;
            Enemy enemy = collision.gameObject.GetComponent<Enemy>();

            // Heading on the ground plane from the Y rotation: sin gives X and cos gives Z, so a
            // yaw of 30 degrees yields (0.5, 0.866).
            float angle = transform.eulerAngles.y;
            Vector2 moveDirection = new Vector2(Mathf.Sin(Mathf.Deg2Rad * angle), Mathf.Cos(Mathf.Deg2Rad * angle)).normalized;
            
            _shouldTurnOut = true;

            if (enemy.enemyType == EnemyType.Static)
            {
                SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_HIT_1);
                _rigidBody.angularVelocity = new Vector3(0,0,0);
                // The slide runs opposite the heading at the current speed; Velocity -2 at yaw 30
                // gives (-1, -1.73).
                _directionTurnOut = -1f *  moveDirection * Mathf.Abs(Velocity);

                SphereCollider sphereCollider = _ball.gameObject.GetComponent<SphereCollider>();
                BoxCollider boxCollider = collision.gameObject.GetComponent<BoxCollider>();

                _ball.transform.position = new Vector3(_ball.transform.position.x ,_ball.transform.position.y,boxCollider.bounds.min.z - sphereCollider.bounds.size.z * 0);

                // Static obstacles hand the ball to physics; the other branch only reparents and
                // places it, so it stays where it is put.
                addPhysicforBall();
            }
            else
            {
                SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_HIT_ENEMY);
                _rigidBody.angularVelocity = new Vector3(0, 0, 0);
                _directionTurnOut = -1f * moveDirection * Mathf.Abs(Velocity);
                SphereCollider sphereCollider = _ball.gameObject.GetComponent<SphereCollider>();
                BoxCollider boxCollider = collision.gameObject.GetComponent<BoxCollider>();

                _ball.transform.SetParent(transform.parent);
                _ball.transform.position = new Vector3(_ball.transform.position.x, _ball.transform.position.y, boxCollider.bounds.min.z - sphereCollider.bounds.size.z * 0);
            }
            _animator.Play(_actionsName.die);
            _collider.center += new Vector3(0, 0, -60);
            SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_HIT_2);

            StartCoroutine(playMove());


        }
    }

    IEnumerator playMove()
    {
        yield return new WaitForSeconds(0.2f);
        SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_MOVE);

    }

    /// <summary>
    /// Reparenting to the player's parent stops the ball following the player, and the added
    /// Rigidbody plus enabled sphere collider let physics move it from here on.
    /// </summary>
    public void addPhysicforBall(){
		_ball.transform.SetParent(transform.parent);
		_ball.gameObject.AddComponent<Rigidbody>();
		SphereCollider c = _ball.gameObject.GetComponent<SphereCollider>();
		c.enabled = true;
	}


	public void setInitSpeed(float value)
	{
		Speed = value;
		AcceleroMeter = Speed * _baseFactor;
	}


    private void Start() 
	{
        _callGameEnd = false;
		_isMoveLeft = false;
        _baseFactor = 1.5f;
		AcceleroMeter = Speed * _baseFactor;
		
		Velocity    = 0.0f;
		_rigidBody = GetComponent<Rigidbody>();
		_animator = GetComponent<Animator>();
        _collider = GetComponent<CapsuleCollider>();

		_isDie = false;
        _startY = transform.position.y;
        _shouldTurnOut = false;

        GameMode mode = (GameMode)PlayerPrefs.GetInt(Constant.KEY_BTNSTART_MODE);

        if (mode == GameMode.START_MODE)
        {
            _factorMoveRightToLeft = 0.8f;
            _factorMoveLeftToRight = 0.52f;


            _leftRotate = -30;
            _rightRotate = 30;
        }
        else
        {
            _factorMoveRightToLeft = 0.8f;
            _factorMoveLeftToRight = 0.52f;

            _leftRotate = -30;
            _rightRotate = 30;
        }
        // Starts facing +30 degrees, matching _isMoveLeft false and a positive AcceleroMeter, so
        // the first tap turns to -30.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, _rightRotate, transform.eulerAngles.z);
        _actionsName = new ActionName("Walk", "Jump", "Die");
        _directMove = new Vector2(1, 0);
        // Characters with Index 6 to 8 use lowercase clip names and start the walk clip at once;
        // the others use the capitalised names.
        if (Index >= 6 && Index <= 8)
        {
            _actionsName.walk = "walk";
            _actionsName.jump = "jump1";
            _actionsName.die = "die";
            _animator.Play(_actionsName.walk);
        }   
	}

    bool _callGameEnd = false;

	// Update is called once per frame
	void Update () {

        if (Constant.isPauseGame())
        {
            return;
        }

        // After the game ends, or while GameManager is not playing, input and movement stop and
        // only the post-collision slide keeps running.
        if (!SingletonMonoBehaviour<GameManager>.Instance.IsPlayingGame || SingletonMonoBehaviour<ManagerGame>.Instance.isGamEnd){
            if (_shouldTurnOut)
            {
                updateGameEnd();
            }
            return;
        }

		updateInput ();
		updatePlayer ();
	}

	private void updateInput()
    {
		if (_isDie) {
		    return;
		}
        bool touch = false;
        // Any touch that began this frame counts, and several in one frame still cause a single
        // flip.
        for(int i=0;i< Input.touchCount; ++i)
        {
            Touch t = Input.GetTouch(i);
            if (t.phase == TouchPhase.Began) 
            {
                touch = true;
            }
        }
		if (Input.GetKeyDown (KeyCode.Space) || touch) 
		{
            
            transform.DOKill();

		    _isMoveLeft = !_isMoveLeft;
		    // Negating AcceleroMeter reverses the acceleration while Velocity carries on, so the
		    // player decelerates before moving the other way.
		    AcceleroMeter *= -1f;

            float direction = _isMoveLeft ? -1 : 1;
            float rotate = direction < 0 ? _leftRotate : _rightRotate;
            
            transform.DORotate(new Vector3(transform.eulerAngles.x, rotate, transform.eulerAngles.z), 0.25f);
            _animator.speed = 3.5f;

            SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_MOVE);
            SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_KICK);
		}
	}

	private void updatePlayer(){
		
		if (_isDie){
			return;
		}

		Vector3 position = transform.position;

		// After a fall the rest of this method still runs once, moving the player one more step
		// this frame.
		if (position.y <= _startY - 0.05f){
			SingletonMonoBehaviour<ManagerGame>.Instance.isGamEnd = true;
			_rigidBody.freezeRotation = true;
            _isDie = true;
			addPhysicforBall();
            changeSceneEnd();
            SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_FALL);
            _shouldRemoveShadow = true;
        }

		// When the velocity opposes the acceleration and is already under 0.15 in size, it snaps
		// to zero. Acceleration is paused for 0.02 s, then restored at 1.5 times its usual
		// strength in the direction the player faces, which gives a quick turnaround.
		if (Velocity * AcceleroMeter < 0f && Mathf.Abs(Velocity) < 0.15f && AcceleroMeter != 0) {
			AcceleroMeter *= 0f;
			Velocity = 0;
			
			// Example: Speed 4 while moving left gives AcceleroMeter = 4 × 1.5 × -1 × 1.5 = -9
			// after 0.02 s, and the animation slows to 1.6 at 0.17 s.
			Sequence sequence = DOTween.Sequence();
			sequence.AppendInterval (0.02f);
			sequence.AppendCallback (() => {
                float factor = _isMoveLeft ? -1 : 1;
                AcceleroMeter = Mathf.Abs(Speed) * 1.5f * factor * _baseFactor;
			});

			sequence.AppendInterval (0.15f);
			sequence.AppendCallback (() => {
                _animator.speed = 1.6f;
			});
					
			sequence.Play ();
		}

		// With Speed 5, AcceleroMeter is 7.5, so on 0.02 s frames Velocity grows by 0.15 per frame
		// until it meets the 2.6 cap.
		Velocity += Time.deltaTime *  AcceleroMeter;
		Velocity = Mathf.Min (Velocity, Mathf.Abs (Speed) * _factorMoveLeftToRight);
		Velocity = Mathf.Max (Velocity,  - (Mathf.Abs (Speed) * _factorMoveRightToLeft));
        Vector2 curDirection = _directMove.normalized;
        transform.AddPositionX (curDirection.x * Velocity * Time.deltaTime);
        transform.AddPositionZ(curDirection.y * Velocity * Time.deltaTime);
    }

    public BallScript _ball;

    /// <summary>
    /// Editor gizmos draw a green line one unit long along the heading. They also draw a blue
    /// wireframe of the collider's world bounds as 12 edges: four on the top face, four on the
    /// bottom and four verticals.
    /// </summary>
    void OnDrawGizmos() {
        Gizmos.color = Color.green;
        float angle = transform.eulerAngles.y;
        Vector2 v = new Vector2(Mathf.Sin(Mathf.Deg2Rad * angle), Mathf.Cos(Mathf.Deg2Rad * angle)).normalized;
        Gizmos.DrawLine(transform.position, new Vector3(transform.position.x + v.x,transform.position.y,transform.position.z + v.y));

        Gizmos.color = Color.blue;
        if (_collider == null)
        {
            _collider = GetComponent<CapsuleCollider>();
        }

        Vector3 min = _collider.bounds.min;
        Vector3 max = _collider.bounds.max;


        Vector3 p1 = new Vector3(min.x, min.y, max.z);
        Vector3 p2 = new Vector3(min.x, max.y, min.z);
        Vector3 p3 = new Vector3(max.x, min.y, min.z);

        Vector3 p4 = new Vector3(min.x, max.y, max.z);
        Vector3 p5 = new Vector3(max.x, min.y, max.z);
        Vector3 p6 = new Vector3(max.x, max.y, min.z);

        Gizmos.DrawLine(p4, max);
        Gizmos.DrawLine(max, p6);
        
        Gizmos.DrawLine(p6, p2);
        Gizmos.DrawLine(p2, p4);

        Gizmos.DrawLine(p1, p5);
        Gizmos.DrawLine(p5, p3);

        Gizmos.DrawLine(p3, min);
        Gizmos.DrawLine(min, p1);


        Gizmos.DrawLine(p4, p1);
        Gizmos.DrawLine(max, p5);
        Gizmos.DrawLine(p6, p3);
        Gizmos.DrawLine(p2, min);
    }

    public void RigidVel(Vector3 value) {
        _rigidBody.velocity = value;
    }

    public void updateGameEnd() {
        // v is taken before the decay, and the decay is per frame rather than per second. A slide
        // starting at 2 ends on about the 150th call, and one from Velocity 0 ends on the first.
        float v = Mathf.Max(Mathf.Abs(_directionTurnOut.x), Mathf.Abs(_directionTurnOut.y));
        this.transform.position += new Vector3(_directionTurnOut.x, 0, _directionTurnOut.y) * Time.deltaTime;
        _directionTurnOut *= 0.98f;

        if (_shouldPlayFallSound)
        {
            // This method moves only in X and Z, so the drop comes from the Rigidbody; the flag
            // keeps the fall sound to one play.
            if (this.transform.position.y <= _startY - 0.05f)
            {
                SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_FALL);
                _shouldPlayFallSound = false;
                _shouldRemoveShadow = true;
            }
        }
        if (v <= 0.1f) {
            changeSceneEnd();
        }
    }

    public void changeSceneEnd()
    {
        // The fall and every updateGameEnd frame after the slide slows can all reach here, so the
        // flag lets GameManager.End run once.
        if (_callGameEnd)
        {
            return;
        }
        _callGameEnd = true;
        SingletonMonoBehaviour<GameManager>.Instance.End(false);
    }

}
