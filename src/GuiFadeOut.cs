using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GuiFadeOut : MonoBehaviour
{
	private Image _main;
	public float _timeFade;
	public float _timeDelay;

	// Use this for initialization
	void Start()
	{
	    _main = GetComponent<Image>();
		StartCoroutine(FadeOut());
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// FadeIn and FadeOut restart each other forever. The crossfade always takes 3 s, while each
	/// wait is _timeFade + _timeDelay.
	/// </summary>
	private IEnumerator FadeIn()
	{
	    _main.CrossFadeAlpha(1, 3, false);
		yield return new WaitForSeconds(_timeFade + _timeDelay);
		StartCoroutine(FadeOut());
	}

	private IEnumerator FadeOut()
	{
	    _main.CrossFadeAlpha(0, 3, false);
		yield return new WaitForSeconds(_timeFade + _timeDelay);
		StartCoroutine(FadeIn());
	}
}
