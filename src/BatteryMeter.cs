using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BatteryMeter : MonoBehaviour
{
    private Image[] _units;
    public GameObject GOBanner;
    private void Start()
    {
        // Only children named "Image..." count as units, sorted left to right so index 0 is the
        // leftmost unit.
        _units = GetComponentsInChildren<Image>()
            .Where(x => x.name.StartsWith("Image"))
            .OrderBy(x => x.transform.position.x)
            .ToArray();
    }

    public void UpdateRemainingEnergy(float energyFraction)
    {
        for (int i = 0; i < _units.Length; i++)
        {
            // Unit i stays lit while energy exceeds i/n; with 5 units and 0.5 energy, units 0 to 2
            // show.
            _units[i].enabled = energyFraction > i / (float)_units.Length;
        }

        // Leftmost unit dark means energy is at or below zero, so the banner shows once the cell is
        // empty.
        if (_units[0].enabled == false)
        {
            GOBanner.SetActive(true);
        }
    }
}
