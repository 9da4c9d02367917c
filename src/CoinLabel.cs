/*
 * Shows a coin count in a UI Text, taken first from saved preferences and then from the game
 * manager's coin-change event. When _shouldIncreaseCoin is set, it counts up one coin at a time to
 * the total.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CoinLabel : MonoBehaviour {
	public bool _ignoreGameManager;

	[SerializeField]
	private string _textFormat = "{0}";

	public bool _shouldIncreaseCoin;
	private float _timeCountIncraseScore;
	private int _currentCoin;

	// Use this for initialization
	void Start () {
		UpdateText(PlayerPrefs.GetInt(Constant.KEY_COIN));
		if (!_ignoreGameManager && SingletonMonoBehaviour<ManagerGame>.Instance != null)	
			SingletonMonoBehaviour<ManagerGame>.Instance.onChangeCoin += UpdateText;

		_currentCoin = Constant.getTotalCoin();
		_timeCountIncraseScore = 0;
	}

	void UpdateText (int score) {
		GetComponent<Text>().text = string.Format(_textFormat, score);
	}

	// Update is called once per frame
	void Update () {
		if (_shouldIncreaseCoin) {
			updateIncreaseCoin();
		}
	}

	private void updateIncreaseCoin() {
		// One coin is added every 0.15 s with a coin sound, so going from 10 to 13 takes about
		// 0.45 s.
		if (_currentCoin < Constant.getTotalCoin()) {
			_timeCountIncraseScore += Time.deltaTime;
			if (_timeCountIncraseScore >= 0.15f) {
				SingletonMonoBehaviour<SEManager>.Instance.PlaySE(AudioName.SE_COIN, 0,1,1);
				_timeCountIncraseScore = 0;
				_currentCoin ++;
				UpdateText(_currentCoin);
			}
		} else {
			// Once caught up, the flag clears and the label snaps to the total, which also
			// corrects a stored value above it.
			_shouldIncreaseCoin = false;
			_currentCoin = Constant.getTotalCoin();
			UpdateText(_currentCoin);
		}
	}
}
