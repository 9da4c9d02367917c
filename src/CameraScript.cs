/*
 * Keeps the camera at its starting z gap from the target, shifted along z by the target's x plus
 * up to 0.4 more.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

	public Transform target;
	private float startZ;

	private void Start()
	{
		this.AddSpeedZ = 0;
		this.startZ = transform.position.z - target.transform.position.z;
	}

	public float AddSpeedZ
	{
		get;
		set;
	}
	private void Update()
	{
	}
	private void LateUpdate()
	{
		Vector3 targetPos = target.transform.position;

		AddSpeedZ = targetPos.x;
		// For example, an x of 1.4 gives a ratio of 0.5 and an offset of 0.2, so z shifts by 1.6;
		// beyond an x of 2.8 the extra stays at 0.4.
		float ratio = Mathf.Abs(targetPos.x) / 2.8f;
		ratio = Mathf.Min(1f, ratio);
		var side = (targetPos.x < 0 ? -1f : 1f);
		float offset = (ratio * side) * 0.4f;
		AddSpeedZ += offset;
		transform.position = new Vector3(transform.position.x, transform.position.y,
		                                 targetPos.z + startZ + AddSpeedZ);
	}
}
