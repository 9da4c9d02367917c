using UnityEngine;

public class MoveComponent : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Moves backward at the track speed whatever its sign, so the object always moves toward
        // negative Z.
        transform.AddPositionZ(Time.deltaTime * -1f * Mathf.Abs(ManagerGame.Instance._speedMoveVertical));
    }
}
