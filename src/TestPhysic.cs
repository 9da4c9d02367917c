using UnityEngine;

/// <summary>
/// Debug helper: Space sets this Rigidbody moving at 9 along Z.
/// </summary>
public class TestPhysic : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Rigidbody r = GetComponent<Rigidbody>();
            r.velocity = new Vector3(0, 0, 9);
        }
    }
}
