/*
 * Keeps a shadow under _target on the X/Z plane at the offset it had at Start, never changing its
 * own height. After ManagerGame reports the game ended, it tracks the player's capsule collider
 * center instead, or hides itself once the player sets _shouldRemoveShadow. With
 * _ignoreGameManager set, it skips the game state and just follows _target when one exists.
 */
using UnityEngine;

public class PlayerShadowScript : MonoBehaviour {

    public PlayerController _player;
    public Transform _target;
    public bool _ignoreGameManager;

    private Vector3 _startupPos;
	// Use this for initialization
	void Start () {
        // Example: a target at (1, 1, 5) and shadow at (1, 0, 4.6) give (0, 1, 0.4); subtracting
        // that each frame restores the same 0.4 gap in Z.
        _startupPos = _target.position - transform.position;
	}

    // Update is called once per frame
    void Update()
    {
        if (!_ignoreGameManager)
        {
            if (SingletonMonoBehaviour<ManagerGame>.Instance.isGamEnd)
            {
                if (_player != null)
                {
                    if (this._player._shouldRemoveShadow)
                    {
                        this.gameObject.SetActive(false);
                    }
                    else
                    {
                        CapsuleCollider c = _player.GetComponent<CapsuleCollider>();
                        Vector3 sizeCheck = c.bounds.center - _startupPos;
                        transform.position = new Vector3(sizeCheck.x, transform.position.y, sizeCheck.z);
                    }
                }
            }
            else
            {
                Vector3 p = _target.position - _startupPos;

                transform.position = new Vector3(p.x, transform.position.y, p.z);
            }
        }
        else
        {
            if (_target)
            {
                Vector3 p = _target.position - _startupPos;

                transform.position = new Vector3(p.x, transform.position.y, p.z);
            }
        }
    }
}
