using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトルの点数を表すスコアラベル
/// </summary>
public class TitleRecordLabel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Needs an NGUI UILabel on this object; the text is set only once, at Start.
        UILabel label = GetComponent<UILabel>();
        label.text = "Best " + UserData.HighScore.ToString();
    }
}
