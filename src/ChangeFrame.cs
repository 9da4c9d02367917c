/*
 * Animates an Image by swapping its sprite every 0.2 seconds between two sprites loaded from the
 * Resources paths in _spriteName. It starts with the second entry, so the array needs at least two
 * paths.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeFrame : MonoBehaviour
{

    float _timeCount;
    const float _mockTime = 0.2f;
    public string[] _spriteName;
    bool _shouldChangeTexture1;

    Image _image;
	// Use this for initialization
	void Start ()
    {
        _timeCount = 0;
        _image = GetComponent<Image>();
        _shouldChangeTexture1 = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        _timeCount += Time.deltaTime;
        if (_timeCount >= _mockTime)
        {
            // Resetting to zero instead of subtracting 0.2 drops any overshoot, so a long frame
            // causes only one swap.
            _timeCount = 0;
            if (_shouldChangeTexture1)
            {
                _shouldChangeTexture1 = false;
                _image.sprite = Resources.Load<Sprite>(_spriteName[0]);
            }
            else
            {
                _shouldChangeTexture1 = true;
                _image.sprite = Resources.Load<Sprite>(_spriteName[1]);
            }
            
        }
	}
}
