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
            // Unit i stays lit while energy exceeds (i+1)/n; with 5 units and 0.5 energy, units 0
            // and 1 show.
            _units[i].enabled = energyFraction > (i + 1) / (float)_units.Length;
        }

        // Leftmost unit dark means energy is at or below 1/n, so the banner shows before energy
        // reaches zero.
        if (_units[0].enabled == false)
        {
            GOBanner.SetActive(true);
        }
    }
}
