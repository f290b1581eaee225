/*
 * When a collider tagged PowerCell enters, records a win, shows the banner, starts this object's
 * CameraMoveEnd sweep and fires the canister's win animation.
 */
using UnityEngine;

public class EndZone : MonoBehaviour
{
    public GameManager GM;
    public GameObject Banner;
    private CameraMoveEnd CamMove;

    public Animator CannisterAnim;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PowerCell")
        {
            GM.EndGame(true);
            Banner.SetActive(true);
            CamMove = GetComponent<CameraMoveEnd>();
            CamMove.enabled = true;
            CamMove.SetIsMoving(true);
            CannisterAnim.SetTrigger("Won Game");
        }
    }

}
