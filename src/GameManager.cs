using UnityEngine;

/// <summary>
/// ゲーム進行管理クラス
/// </summary>
public class GameManager : SingletonMonoBehaviour<GameManager>
{
    /// <summary>
    /// The run starts at the first tap or Space once the retry flag is clear.
    /// </summary>
    public bool IsPlayingGame { get; private set; }

    private int _score;
    private bool _isEnd;

    /// <summary>
    /// Started here, after every Update, so the tap that starts the run is not also a turn.
    /// </summary>
    void LateUpdate()
    {
        if (IsPlayingGame || _isEnd || Constant.isRetryTouch())
        {
            return;
        }

        bool touch = false;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                touch = true;
            }
        }

        if (touch || Input.GetKeyDown(KeyCode.Space))
        {
            IsPlayingGame = true;
            var help = FindObjectOfType<ControlHelpLanguage>();
            if (help != null)
            {
                help.gameObject.SetActive(false);
            }
        }
    }

    public void updateScore(int score)
    {
        _score = score;
    }

    public int getScore()
    {
        return _score;
    }

    /// <summary>
    /// ゲーム終了: 結果を保存してリザルトへ
    /// </summary>
    public void End(bool isClear)
    {
        IsPlayingGame = false;
        _isEnd = true;

        var cache = CacheData.Entity;
        cache.IsClear = isClear;
        cache.CurrentScore = _score;
        cache.IsNewRecored = _score > UserData.HighScore;
        if (cache.IsNewRecored)
        {
            UserData.HighScore = _score;
        }

        SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade(SceneName.RESULT);
    }
}
