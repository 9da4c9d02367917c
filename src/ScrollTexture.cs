using UnityEngine;

/// <summary>
/// Scrolls the material's texture offset each frame; X speed is 0 unless set, so only Y moves at
/// 0.5 per second.
/// </summary>
public class ScrollTexture : MonoBehaviour {

    float scrollSpeed_X;
    float scrollSpeed_Y = 0.5f;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        float x = Time.deltaTime * scrollSpeed_X * 5.5f;
        float y = Time.deltaTime * scrollSpeed_Y;
        // Renderer.material makes a per-object material instance, so other objects sharing the
        // material do not scroll.
        GetComponent<Renderer>().material.mainTextureOffset += new Vector2(x, y);
    }
}
