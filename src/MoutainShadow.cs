using UnityEngine;

public class MoutainShadow : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Logs the position every time gizmos are drawn in the editor.
    /// </summary>
    private void OnDrawGizmos()
    {
        print(transform.position);
    }
}
