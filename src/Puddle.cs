using UnityEngine;

public class Puddle : MonoBehaviour
{
    private CellStats StatsScript;

    void OnTriggerEnter(Collider other)
    {
        // Any collider entering drains energy, so only objects carrying CellStats should reach
        // this trigger.
        StatsScript = other.gameObject.GetComponent<CellStats>();
        StatsScript.DischargeAllEnergy();
    }

}
