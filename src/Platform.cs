using UnityEngine;

/// <summary>
/// Marker component; ManagerGame finds the pieces to scroll and recycle by this type.
/// </summary>
public class Platform : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
