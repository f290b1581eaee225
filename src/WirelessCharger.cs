using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WirelessCharger : MonoBehaviour
{
    private bool TakingEnergy = false;

    private PowerCellMovement MovementScript;
    private CellStats StatsScript;

    private Dictionary<Collider, IEnumerator> Drains = new Dictionary<Collider, IEnumerator>();

    public float WaitDuration = 0.1f;
    public float DischargeAmount = 1;

    private void OnTriggerEnter(Collider other)
    {
        MovementScript = other.gameObject.GetComponent<PowerCellMovement>();
        StatsScript = other.gameObject.GetComponent<CellStats>();
        // Only a cell, which carries the movement script, is slowed and drained.
        if (MovementScript == null) return;
        // Speed drops to an eighth while inside; the matching exit call multiplies by 8 to undo
        // it.
        MovementScript.ChangeSpeed(0.125f);
        TakingEnergy = true;
        // Each cell inside drains in its own coroutine, stopped when that cell leaves.
        Drains[other] = TakeEnergyOverTime(StatsScript);
        StartCoroutine(Drains[other]);
    }

    private IEnumerator TakeEnergyOverTime(CellStats stats)
    {
        while (TakingEnergy)
        {
            // Drains 20 on entry and every second after, so five ticks empty a full cell.
            stats.DischargeEnergy(20);
            yield return new WaitForSeconds(1);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Only the cell that leaves is sped up again and stops draining; others inside go on.
        if (!Drains.Remove(other, out var drain)) return;
        other.gameObject.GetComponent<PowerCellMovement>().ChangeSpeed(1 / 0.125f);
        StopCoroutine(drain);
        TakingEnergy = Drains.Count > 0;
    }

}
