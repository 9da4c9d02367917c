/*
 * Moves an obstacle enemy relative to the player. Start caches the animator, passes _speedChase to
 * a FollowScript if one is present and spawns a shadow for single enemies that are not Static. It
 * also sets the first zig-zag direction and clamps grouped enemies along x. Update does nothing
 * unless a game is being played, and stops the animator once the game has ended. Otherwise it
 * carries non-Static enemies along z at the manager's vertical speed and turns single ones to face
 * the player. When the player is close enough it then either pushes the enemy toward -z or
 * zig-zags it inside an x range.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class Enemy : MonoBehaviour {
	[SerializeField]
	public EnemyType enemyType;
	public GameObject _shadow;
	private PlayerShadowScript _shadowObj;
	public int currentRow;
	public int currentIndex;
	public List<Enemy> _enemiesChild;

	public float _speedChase = 0;
	public float _speedVertical = 0;

	public float _speedMoveZigZag = 0;
	public float _distanceMove;
	public float _heightZigZag;
	/// <summary>
	/// Distance left before the zig-zag reverses; reset to _distanceMove each time it reverses.
	/// </summary>
	private float _moveDis;
	/// <summary>
	/// x is ±1 and z is -_heightZigZag, so each zig-zag step also moves along -z.
	/// </summary>
	private Vector3 _directZigZag;

    private float _playerCurrentSpeed;
	private Animator _animator;

	// Use this for initialization
	void Start () {
		_animator = GetComponent<Animator> ();
		FollowScript follow = GetComponent<FollowScript> ();
		if (follow) follow.speedChase = _speedChase;
		_moveDis = _distanceMove;
		_playerCurrentSpeed = SingletonMonoBehaviour<ManagerGame>.Instance._speedMoveVertical;
		// Only single enemies (no children) that are not Static get a shadow.
		if (_enemiesChild.Count <= 0 && enemyType != EnemyType.Static) {
			GameObject obj = Instantiate (_shadow, transform.parent);
			_shadowObj = obj.GetComponent<PlayerShadowScript> ();
			_shadowObj._target = transform;
			_shadowObj.transform.position = transform.position - new Vector3(0.05f, 0.225f, 0.4f);
		}

		if (_speedMoveZigZag != 0) {
			float offset = -_heightZigZag;
			// Starts moving toward the centre: an enemy at x ≤ 0 heads +x, otherwise -x.
			if (transform.position.x <= 0) {
				_directZigZag = new Vector3 (1, 0, offset);
			} else {
				_directZigZag = new Vector3 (-1, 0, offset);
			}
		}

		if (_enemiesChild.Count > 1) {
			// Integer division: with 3 children, 3 / 2 = 1, which gives the range -1.7 to 2.2.
			float min = -2.2f + _enemiesChild.Count / 2 * 0.5f;
			float max = 2.7f - _enemiesChild.Count / 2 * 0.5f;

			// These two assignments clamp x into [min, max].
			transform.position = new Vector3 (
				Mathf.Max (transform.position.x, min), 
				transform.position.y, 
				transform.position.z);

			transform.position = new Vector3 (
				Mathf.Min (transform.position.x, max), 
				transform.position.y, 
				transform.position.z);
		}
	}

	public void destroyShadow() {
		// Null when Start created no shadow.
		if (_shadowObj != null) {
			Destroy (_shadowObj.gameObject);
			Destroy (_shadowObj);
		}
	}
	
	// Update is called once per frame
	void Update () {
        if (!SingletonMonoBehaviour<GameManager>.Instance.IsPlayingGame) {
            return;
        }

        if (SingletonMonoBehaviour<ManagerGame>.Instance.isGamEnd) {
			// Stops animation at game end; the return skips all movement.
			if (_animator) {
				_animator.Stop ();
			}
            return;
        }

        if (enemyType != EnemyType.Static) {
            _playerCurrentSpeed = SingletonMonoBehaviour<ManagerGame>.Instance._speedMoveVertical;
            // Scaled by deltaTime so the drift per second does not depend on frame rate.
            transform.AddPositionZ (_playerCurrentSpeed * Time.deltaTime);
        }

		var player = SingletonMonoBehaviour<ManagerGame>.Instance.getPlayer().transform;

		// Positive when the enemy is ahead of the player along z.
		float offsetDistance = transform.position.z - player.position.z;
		float diffDistance = 7.5f;

		if (_enemiesChild.Count <= 0 && enemyType != EnemyType.Static) {
            transform.LookAt (player);
		}

		if (_speedVertical != 0) {
			diffDistance = 7.5f;
			// Starts within 7.5 units; Mathf.Abs means the sign of _speedVertical never changes
			// the direction.
			if (offsetDistance < diffDistance) {
				transform.AddPositionZ (-1 * Mathf.Abs (_speedVertical) * Time.deltaTime);
			}
		} else if (_speedMoveZigZag != 0) {
			// Zig-zag movers start sooner, within 15 units.
			diffDistance = 15;

			if (offsetDistance < diffDistance) {
				// Magnitude includes the z part, so the distance left shrinks by the diagonal
				// step: direction (1,0,-1), speed 2, deltaTime 0.02 gives about 0.057.
				float moveDis = (_directZigZag * _speedMoveZigZag * Time.deltaTime).magnitude;
				_moveDis -= moveDis;
				// On the frame the distance runs out, x is flipped and the enemy does not move
				// that frame.
				if (_moveDis <= 0) {
					_moveDis = _distanceMove;
					_directZigZag = new Vector3 (-1 * _directZigZag.x, _directZigZag.y, _directZigZag.z);
				} else {
					Vector3 deltaMove = transform.position + _directZigZag * _speedMoveZigZag * Time.deltaTime;

					// This range shrinks by 0.25 and 0.3 per pair of children, not by 0.5 as in
					// Start; with no children it is -2.2 to 2.7.
					float min = -2.2f + _enemiesChild.Count / 2 * 0.25f;
					float max = 2.7f - _enemiesChild.Count / 2 * 0.3f;

					// Reaching either edge clamps x, resets the distance left and flips the
					// direction.
					if (deltaMove.x <= min) {
						deltaMove.x = Mathf.Max (deltaMove.x, min);
						_moveDis = _distanceMove;
						_directZigZag = new Vector3 (-1 * _directZigZag.x, _directZigZag.y, _directZigZag.z);
					}

					if (deltaMove.x >= max) {
						deltaMove.x = Mathf.Min (deltaMove.x, max);
						_moveDis = _distanceMove;
						_directZigZag = new Vector3 (-1 * _directZigZag.x, _directZigZag.y, _directZigZag.z);
					}

					transform.position = deltaMove;
				}
			}
		}
	}
}
