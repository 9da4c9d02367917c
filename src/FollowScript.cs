/*
 * Slides an enemy along x toward the player's x when the two are close along z. Update stops the
 * animator and returns once the player is dead or the game has ended. It does nothing while
 * speedChase is 0; Enemy.Start copies that value in. shouldDraw tracks whether the enemy is in
 * chase range, and OnDrawGizmos uses it to draw a red line to the player in the editor.
 */
using UnityEngine;
using DG.Tweening;

public class FollowScript : MonoBehaviour {
    public float speedChase;
    public Platform enemiesMask;

    /// <summary>
    /// Grows by 0.05 per second while chasing and is capped at 1.
    /// </summary>
    private float t = 0f;
    private bool shouldDraw = false;
    
    // Use this for initialization
    void Start () {
    }

    void OnDrawGizmos() {
        if (shouldDraw) {
            // Draws only while the last Update left the enemy in chase range.
            var player = SingletonMonoBehaviour<ManagerGame>.Instance.getPlayer().transform;
            Gizmos.color = Color.red;
            Vector2 pos = new Vector2(transform.position.x, transform.position.z);
            Vector2 playerPos = new Vector2(player.position.x, player.position.z);
            Gizmos.DrawLine(new Vector3(pos.x, player.transform.position.y, pos.y), new Vector3(playerPos.x, player.transform.position.y, playerPos.y));
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (SingletonMonoBehaviour<ManagerGame>.Instance.getPlayer().getIsDead() || SingletonMonoBehaviour<ManagerGame>.Instance.isGamEnd) {
            var anim = GetComponent<Animator>();
            if (anim) anim.Stop();
            return;
        }
        if (speedChase == 0)
            return;

        var player = SingletonMonoBehaviour<ManagerGame>.Instance.getPlayer().transform;

        // PlayerのZ軸座標 - 自身のZ軸座標
        float z = transform.position.z - player.position.z;

        // z < 値ならば追跡
        float diffDistance = 5;
        // Chase window: from 2.5 units behind the player to 5 ahead. Example: z = 3 chases, z = 6
        // does not.
        if (z < diffDistance && z > -2.5f) {
            shouldDraw = true;
            Vector3 moveForward = this.transform.position;
            Vector3 playerPos = new Vector3(player.position.x, moveForward.y, moveForward.z);
            Vector3 direct = playerPos - moveForward;
            // The target shares this object's y and z, so after normalizing, direct.x is ±1, or 0
            // when the x values match.
            direct = direct.normalized;
            Vector3 moveSlow = Vector3.Lerp (moveForward, playerPos, t);
            t += 0.05f * Time.deltaTime;
            t = Mathf.Min (t, 1f);
            // Example: speedChase 3 and deltaTime 0.02 give a step of 0.06 along x.
            var moveHorizon = direct.x * speedChase * Time.deltaTime;

            Vector2 moveAxis = new Vector2 (1, 0);

            // moveAxis is (1, 0), so the movement is along x only and z does not change.
            moveSlow = new Vector3(this.transform.position.x + moveHorizon * moveAxis.x, this.transform.position.y, this.transform.position.z + moveHorizon * moveAxis.y);

            float x = Mathf.Abs(player.position.x - this.transform.position.x);

            // Within 0.25 of the player's x the enemy holds its position.
            if (x > 0.25f)
            {
                transform.position = moveSlow;
            }
        } else {
            shouldDraw = false;
        }
    }
}
