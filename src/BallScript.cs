/*
 * Spins the object about its local x axis and bounces it along local z between 27 and 45. It
 * pauses when the game ends or shouldRotate is false, unless _ignoreGameManager is set.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {
	public bool _ignoreGameManager;

	private bool moveUp;

	private void Start()
	{
		moveUp = true;
		shouldRotate = true;
	}

	public bool shouldRotate
	{
		get;
		set;
	}
	private void Update()
	{
		if (!_ignoreGameManager)
		{
			if (SingletonMonoBehaviour<ManagerGame>.Instance.isGamEnd || !shouldRotate)
			{
				return;
			}
		}
		float nowPosZ = transform.localPosition.z;
		if (moveUp)
		{
			if (nowPosZ >= 45)
				moveUp = false;
		}
		else
		{
			if (nowPosZ <= 27)
				moveUp = true;
		}
		// At 129 units a second, the 18-unit span takes about 0.14 s each way.
		float speedVertical = 129f;
		transform.Rotate(new Vector3(1080f, 0f, 0f) * Time.deltaTime, Space.Self);
		if (moveUp)
			transform.AddLoacalPositionZ(speedVertical * Time.deltaTime);
		else
			transform.AddLoacalPositionZ(-speedVertical * Time.deltaTime);
	}
}
