/*
 * Glides the camera to EndPos after the end zone is reached. Start turns off the camera's Follow
 * so it stops tracking the cell. EndZone then calls SetIsMoving(true), which resets the timer.
 */
using UnityEngine;

public class CameraMoveEnd : MonoBehaviour
{
    public GameObject Camera;
    public Transform EndPos;
    public float TravelTime = 10;
    private float startTime;

    private float journeyLength;
    public bool IsMoving = false;
    private Follow FollowScript;
    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
        journeyLength = Vector3.Distance(gameObject.transform.position, EndPos.position);
        FollowScript = Camera.GetComponent<Follow>();
        FollowScript.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsMoving == true)
        {
            var distCovered = (Time.time - startTime) / TravelTime;
            float fracJourney = distCovered / journeyLength;
            // Lerping from the current pose closes a growing share of the remaining gap each
            // frame. With TravelTime 10 and journeyLength 20, after 2 s that share is 0.2 / 20 =
            // 0.01.
            Camera.transform.position = Vector3.Lerp(Camera.transform.position, EndPos.position, fracJourney);
            Camera.transform.rotation = Quaternion.Lerp(Camera.transform.rotation, EndPos.rotation, fracJourney);

        }
    }

    public void SetIsMoving(bool moving)
    {
        IsMoving = moving;
        if (IsMoving)
        {
            startTime = Time.time;
        }

    }
}
