using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// シーン遷移管理クラス
/// </summary>
public class SceneNavigator : SingletonMonoBehaviour<SceneNavigator>
{
    /// <summary>
    /// Static, since each scene has its own navigator.
    /// </summary>
    private static string _beforeSceneName;

    /// <summary>
    /// 直前に離れたシーン名
    /// </summary>
    public string BeforeSceneName
    {
        get { return _beforeSceneName; }
    }

    public void MoveSceneFade(string sceneName)
    {
        _beforeSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(sceneName);
    }
}
