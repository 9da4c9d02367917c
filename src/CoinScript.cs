/*
 * Moves a coin along world z at the game manager's vertical speed while play is running. Touching
 * the player plays a sound and removes the coin's physics so it cannot collide again. It then
 * unregisters the coin from the manager and spawns a particle effect for 2 s. Hitting a static
 * enemy shifts the coin sideways once.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {
	public GameObject particle;
	public LayerMask iceBlock;
	bool _shouldUpdateCoinGet, _shouldCheckCollideWithMoutain = true;

	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

		if (!SingletonMonoBehaviour<GameManager>.Instance.IsPlayingGame || SingletonMonoBehaviour<ManagerGame>.Instance.isGamEnd) {
			return;
		}
		float addSpeedZ = SingletonMonoBehaviour<ManagerGame>.Instance._speedMoveVertical;
		transform.AddPositionZ(addSpeedZ * Time.deltaTime);

		if (_shouldUpdateCoinGet){
			updateGetEffect();
		}
	}

	void updateGetEffect() {

	} 


	void OnCollisionEnter (Collision collision){
		if (SingletonMonoBehaviour<ManagerGame>.Instance.isGamEnd) {
			return;
		}
		if (collision.gameObject.tag == TagName.MAIN_PLAYER) {
			SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_COIN, 0,1,1);
			Destroy(this.GetComponent<Rigidbody>());
			Destroy(this.GetComponent<BoxCollider>());

			_shouldUpdateCoinGet = true;

			SingletonMonoBehaviour<ManagerGame>.Instance.removeCoin(this);

			GameObject particleEffect = Instantiate(particle, transform.parent);
			particleEffect.transform.position = transform.position;
			Destroy(particleEffect, 2);

		} else if (collision.gameObject.tag == TagName.ENEMY && _shouldCheckCollideWithMoutain) {
			Enemy enemy = collision.gameObject.GetComponent<Enemy>();
			if (enemy.enemyType == EnemyType.Static) {
				BoxCollider box = enemy.GetComponent<BoxCollider>();
				// For an enemy right of centre, the coin goes 3 inside the enemy's right bound, so
				// a max.x of 6 gives an x of 3. For an enemy left of centre, it goes 2.5 inside
				// the left bound, so a min.x of -6 gives -3.5.
				int enemySide = -1;
				float offsetEnemy = 3f;
				float posXCoinNew = box.bounds.max.x;
				if (enemy.transform.position.x < 0) {
					enemySide = 1;
					posXCoinNew = box.bounds.min.x;
					offsetEnemy = 2.5f;
				}
				transform.position = new Vector3 ( posXCoinNew + (enemySide * offsetEnemy), 1.025f, transform.position.z);
				// Cleared so that later contacts with enemies no longer move the coin.
				_shouldCheckCollideWithMoutain = false;
			}
		}
	}
}
