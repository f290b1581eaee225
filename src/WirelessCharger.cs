using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WirelessCharger : MonoBehaviour
{
    private bool TakingEnergy = false;

    private PowerCellMovement MovementScript;
    private CellStats StatsScript;

    public float WaitDuration = 0.1f;
    public float DischargeAmount = 1;

    private void OnTriggerEnter(Collider other)
    {
        MovementScript = other.gameObject.GetComponent<PowerCellMovement>();
        StatsScript = other.gameObject.GetComponent<CellStats>();
        // Speed drops to an eighth while inside; the matching exit call multiplies by 8 to undo
        // it.
        MovementScript.ChangeSpeed(0.125f);
        TakingEnergy = true;
        // Each entry starts its own coroutine; drain continues while TakingEnergy stays true.
        StartCoroutine(TakeEnergyOverTime());
    }

    private IEnumerator TakeEnergyOverTime()
    {
        while (TakingEnergy)
        {
            // Drains 20 on entry and every second after, so five ticks empty a full cell.
            StatsScript.DischargeEnergy(20);
            yield return new WaitForSeconds(1);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Uses the script saved on entry, so the exit must follow an entry.
        MovementScript.ChangeSpeed(1 / 0.125f);
        TakingEnergy = false;
    }

}
