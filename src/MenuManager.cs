/*
 * Freezes the cell while the main menu shows. Starting hides the menu, frees the cell and plays a
 * sound, while quitting exits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MenuManager : MonoBehaviour
{
    public GameObject MainMenu;
    public GameManager GM;

    private void Start()
    {
        GM.SetGameplayState(false);
    }



    public void StartClicked()
    {
        MainMenu.SetActive(false);
        GM.SetGameplayState(true);
        SoundEffectOrchestrator.PlaySound("power_up_on_start_line");
    }

    public void QuitClicked()
    {
        Application.Quit();
    }
}
