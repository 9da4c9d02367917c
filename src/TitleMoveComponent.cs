using UnityEngine;

/// <summary>
/// Marker component for title-screen ice blocks; it has no behaviour of its own.
/// </summary>
public class TitleMoveComponent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
