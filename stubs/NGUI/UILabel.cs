// Stand-in for NGUI's UILabel: a label component holding its text.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}
