using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the splash for 2.9 seconds, then fades to the Title scene.
/// </summary>
public class SplashManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(goToTitle());
        SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithScene(SceneName.TITLE, false);
    }

    IEnumerator goToTitle()
    {
        yield return new WaitForSeconds(2.9f);
        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade(SceneName.TITLE);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
