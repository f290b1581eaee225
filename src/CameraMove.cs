using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public GameObject Camera;
    public Transform StartPos;
    public Transform EndPos;
    public float TravelTime = 10;
    private float startTime;

    private float journeyLength;
    public bool IsMoving = false;

    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
        // Fixed start and end points, so the sweep does not depend on where the camera is.
        journeyLength = Vector3.Distance(StartPos.position, EndPos.position);
    }

    // Update is called once per frame
    void Update()
    {
        if (IsMoving == true)
        {
            // Elapsed seconds times TravelTime; with 10 and distance 50, the sweep ends after 5
            // seconds.
            var distCovered = (Time.time - startTime) * TravelTime;
            float fracJourney = distCovered / journeyLength;
            Camera.transform.position = Vector3.Lerp(StartPos.position, EndPos.position, fracJourney);
            Camera.transform.rotation = Quaternion.Lerp(StartPos.rotation, EndPos.rotation, fracJourney);
            // On arrival control passes to the follow script, which also unlocks movement, and
            // this script stops.
            if (fracJourney >= 1)
            {
                Camera.GetComponent<Follow>().enabled = true;
                this.enabled = false;
            }

        }
    }
    public void SetIsMoving(bool moving)
    {
        IsMoving = moving;
        if (IsMoving)
        {
            // The sweep times from when it is set moving, not from the scene's start.
            startTime = Time.time;
        }
    }
    
}
