/*
 * Holds the cell's energy, shows it on the BatteryMeter as a fraction of 100, and ends the game as
 * lost when it runs out.
 */
using UnityEngine;


public class CellStats : MonoBehaviour
{
    private BatteryMeter _batteryMeter;
    public float Energy = 100;
    public GameManager GM;
    private bool EndGameCalled = false;


    // Start is called before the first frame update
    void Start()
    {
        _batteryMeter = FindObjectOfType<BatteryMeter>();
    }

    // Update is called once per frame
    void Update()
    {
        // EndGameCalled stops EndGame from firing again on later frames once energy is at or below
        // zero.
        if (Energy <= 0 && EndGameCalled == false)
        {
            GM.EndGame(false);
            EndGameCalled = true;
        }
    }

    public void DischargeEnergy(float amount)
    {
        Energy -= amount;
        _batteryMeter.UpdateRemainingEnergy(Energy / 100);
    }

    public void DischargeAllEnergy()
    {
        Energy = 0;
        EndGameCalled = true;
        GM.EndGame(false);
        _batteryMeter.UpdateRemainingEnergy(0);
    }
}
