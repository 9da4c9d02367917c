/*
 * Sets up the end-of-game screen. Start wires the button callbacks and shows the gacha panel in
 * place of the normal panel when the player has enough coins and some character is still locked.
 * It also shows a reward-video prompt when Constant.shouldShowReward allows one. While that prompt
 * is open, the buttons in _listAnotherButtons are made non-interactable, and closeVideoCanvas
 * turns them back on. rewardCoin and rewardTweet add coins and set the coin label's increase flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EndingManager : MonoBehaviour {
	public List<Button> _listAnotherButtons;
	public CoinLabel _coinLabel;
	public GameObject _normal;
	public GameObject _openGacha;
	public ButtonAssistant _gachaScene;
	public ButtonAssistant _retryButton;
	public GameObject _watchVideoCanvas;
	public ButtonAssistant _watchVideo;
	public ButtonAssistant _closeWathVideo;

	// Use this for initialization
	void Start () {
		_gachaScene.onClick += () => {
			gotoGacha();
		};
		_retryButton.onClick += () => {
			retryTouch();
		};
		_watchVideo.onClick += () => {
			watchVideoTouched();			
		};
		
		_closeWathVideo.onClick += () => {
			closeVideoCanvas();
		};

		// Stays true only if every index from 1 to MAX_NUMBER_CHARACTER is unlocked; each check
		// may save a locked entry for an index seen for the first time.
		bool shouldOpenGacha = true;
		for (int i = 0; i < Constant.MAX_NUMBER_CHARACTER; i++) {
			if (!Constant.isUnlockCharacter (i + 1)) {
				shouldOpenGacha = false;
			}
		}

		// The normal panel is the default and stays when coins are below COST_PER_GACHA.
		_normal.SetActive (true);
		_openGacha.SetActive (false);

		var coins = Constant.getTotalCoin ();
		// Example: with 25 coins and one locked character the gacha panel shows; with 25 coins and
		// all characters unlocked the normal panel stays.
		if (coins >= Constant.COST_PER_GACHA) {
			if (shouldOpenGacha) {
				_normal.SetActive (true);
				_openGacha.SetActive (false);
			} else {
				_normal.SetActive (false);
				_openGacha.SetActive (true);
			}
		}

        // A true result also saves a new stamp, so an immediate second call in the same minute
        // returns false.
        if (Constant.shouldShowReward()) {
            _watchVideoCanvas.SetActive (true);
			foreach (var button in _listAnotherButtons) {
				button.interactable = false;
			}
        } else {
			_watchVideoCanvas.SetActive (false);
        }
	}

	private void retryTouch(){
		Constant.setIsRetryTouched (true);
	}

	private void gotoGacha(){
		// The cost is taken before the scene change and the total is clamped at 0.
		Constant.setTotalCoin (Mathf.Max(Constant.getTotalCoin () - Constant.COST_PER_GACHA, 0));
		SingletonMonoBehaviour<SceneNavigator> .Instance.MoveSceneFade(SceneName.GACHA_SCENE);
	}

	private void watchVideoTouched() {
		SingletonMonoBehaviour<CommonNativeManager>.Instance.ShowRewardVideo ();
		// The prompt closes as soon as the video is requested and does not wait for it to finish.
		closeVideoCanvas ();
	}

	private void stopBGM(){
		SingletonMonoBehaviour<BGMManager>.Instance.Pause ();
	}

	private void closeVideoCanvas() {
		_watchVideoCanvas.SetActive (false);

		foreach (var button in _listAnotherButtons) {
			button.interactable = true;
		}
	}

	private void rewardCoin(){
		SingletonMonoBehaviour<BGMManager>.Instance.Resume ();
		Constant.setTotalCoin (Constant.getTotalCoin() + 10);
		_coinLabel._shouldIncreaseCoin = true;
	}

	private void rewardTweet(){
		// One-shot: the flag is cleared before the coins are added, so a second call returns
		// early.
		if (!Constant.shouldEarnCoinByTweet ()) {
			return;
		}

		Constant.setShouldEarnCoinByTweet (false);

		Constant.setTotalCoin (Constant.getTotalCoin() + Constant.COIN_PER_TWEET);
		_coinLabel._shouldIncreaseCoin = true;
	}
}
