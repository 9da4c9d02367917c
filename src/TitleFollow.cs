/*
 * Turns a title-scene object toward _target every frame and gives it its own shadow, which Start
 * instantiates and OnDestroy removes.
 */
using UnityEngine;
using DG.Tweening;

public class TitleFollow : MonoBehaviour {



    PlayerShadowScript _shadowObj;
    public GameObject _shadow;
    public Transform _target;
	// Use this for initialization
	void Awake() {

	}

    void Start ()
    {
        GameObject t = Instantiate(_shadow,transform.parent);
        _shadowObj = t.GetComponent<PlayerShadowScript>();
        _shadowObj._target = transform;
        // The shadow starts 0.05 lower in X, 0.225 lower and 0.4 back in world Z, and
        // PlayerShadowScript records and keeps this gap in its own Start.
        _shadowObj.transform.position = transform.position - new Vector3(0.05f,0.225f,0.4f) ;
    }
	
	// Update is called once per frame
	void Update () {
        if (_target)
        {
            transform.LookAt(_target.position);
        }
	}

    void OnDestroy()
    {
        if (_shadowObj != null)
        {
            Destroy(_shadowObj.gameObject);
            DestroyImmediate(_shadowObj);
        }
    }
}
