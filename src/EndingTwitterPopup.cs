/*
 * Shows a tweet prompt in the player's language: the JP image when the system language is
 * Japanese, otherwise the US image. Start wires the close and tweet buttons and hides the popup.
 * Then, for each result at or above the high score, it adds to a saved counter and shows the popup
 * when the counter reaches 3. Closing the popup or destroying it clears the tweet-reward flag that
 * EndingManager.rewardTweet checks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class EndingTwitterPopup : MonoBehaviour, IPointerDownHandler {
	public Image _JPImage;
	public Image _USImage;
	public ButtonAssistant _closeJP;
	public ButtonAssistant _tweetJP;
	public ButtonAssistant _closeUS;
	public ButtonAssistant _tweetUS;

	void Start() {
		_JPImage.gameObject.SetActive (false);
		_USImage.gameObject.SetActive (false);

		if (Application.systemLanguage == SystemLanguage.Japanese) {
			_JPImage.gameObject.SetActive (true);
		} else {
			 _USImage.gameObject.SetActive (true);
		}
		
		_closeJP.onClick += () => {
			closeTouch ();
		};

		_closeUS.onClick += () => {
			closeTouch();
		};

		_tweetJP.onClick += () => {
			tweetTouch();
		};

		_tweetUS.onClick += () => {
			tweetTouch();
		};

		// Hidden before the score check, so it appears only when the counter reaches its
		// threshold.
		gameObject.SetActive (false);
		
        if (CacheData.Entity.CurrentScore >= UserData.HighScore) {

			print ("Current score " + CacheData.Entity.CurrentScore + " HightScore " +  UserData.HighScore + 
				" Time OF High Score " + Constant.getNumberOfHighScore ());
			Constant.setNumberHighScore (Constant.getNumberOfHighScore () + 1);

			// Example: counter at 2 and a score equal to the high score gives 3, so the counter
			// resets to 0 and the popup shows.
			if ( Constant.getNumberOfHighScore() >= 3) {
				Constant.setNumberHighScore (0);
				gameObject.SetActive (true);
			}
		}
	}

	private void closeTouch() {
		// Clearing the flag means rewardTweet pays nothing; tweetTouch leaves the flag as it is.
		Constant.setShouldEarnCoinByTweet (false);
		closePopup ();
	}

	private void closePopup() {
		gameObject.SetActive (false);
	}

	private void tweetTouch() {
		SingletonMonoBehaviour<ShareManager>.Instance.TweetHightScore (ShareLocation.Result);
		closePopup ();
	}

	public void OnPointerDown (PointerEventData eventData) {

	}

	private void OnDestroy () {
		// Cleared again on destroy.
		Constant.setShouldEarnCoinByTweet (false);
	}
}
