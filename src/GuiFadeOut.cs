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
	/// FadeIn and FadeOut restart each other forever: each crossfade takes _timeFade, then holds
	/// for _timeDelay.
	/// </summary>
	private IEnumerator FadeIn()
	{
	    _main.CrossFadeAlpha(1, _timeFade, false);
		yield return new WaitForSeconds(_timeFade + _timeDelay);
		StartCoroutine(FadeOut());
	}

	private IEnumerator FadeOut()
	{
	    _main.CrossFadeAlpha(0, _timeFade, false);
		yield return new WaitForSeconds(_timeFade + _timeDelay);
		StartCoroutine(FadeIn());
	}
}
