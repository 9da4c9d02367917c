using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// ヘルプ管理クラス
/// </summary>
public class TitleHelp : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// メインキャンバス
    /// </summary>
    [SerializeField]
    GameObject _main;

    /// <summary>
    /// ポインターダウン
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Undoes HelpButtonAssistant's swap; any pointer down on this object closes help and
        // restores title ads.
        _main.SetActive(true);
        gameObject.SetActive(false);
        SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithScene(SceneName.TITLE, false);
    }
}
