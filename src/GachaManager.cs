using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Holds no state or behaviour.
/// </summary>
public class GachaManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
