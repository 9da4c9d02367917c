/*
 * Writes the saved high score into the Text on this object once, at Start, through _textFormat.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ハイスコアを表示するラベル
/// </summary>
public class BestLabel : MonoBehaviour
{
    [SerializeField]
    private string _textFormat = "{0}";

    void Start()
    {
        GetComponent<Text>().text = string.Format(_textFormat, UserData.HighScore);
    }
}
