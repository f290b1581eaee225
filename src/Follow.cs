using UnityEngine;

public class Follow : MonoBehaviour
{
    public GameObject FollowObject;
    private Vector3 FollowDistance;

    // Start is called before the first frame update
    void Start()
    {
        // Offset is captured once, from the scene layout at start.
        FollowDistance = transform.position - FollowObject.transform.position;        
    }

    void OnEnable()
    {
        // Enabling the follow script also re-enables the cell's movement script.
        FollowObject.GetComponent<PowerCellMovement>().enabled = true;
    }


    // Called after update
    void LateUpdate()
    {
        // Runs after Update so the cell has moved before the camera catches up.
        transform.position = FollowObject.transform.position + FollowDistance;
    }
}
