using UnityEngine;

public class Puddle : MonoBehaviour
{
    private CellStats StatsScript;

    void OnTriggerEnter(Collider other)
    {
        // Only an object carrying CellStats is emptied; any other collider passes.
        StatsScript = other.gameObject.GetComponent<CellStats>();
        if (StatsScript == null) return;
        StatsScript.DischargeAllEnergy();
    }

}
