using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ベストラベル
/// </summary>
[ExecuteInEditMode]
public class TitleBestLabel : BestLabel
{
}
