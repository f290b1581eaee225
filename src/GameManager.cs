/*
 * Records how the game ended and switches the cell's movement on or off. RestartGame reloads the
 * scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public enum GameState
{
    Title,
    PreGame,
    InProgress,
    GameOver
}

public class GameManager : MonoBehaviour
{
    private PowerCellMovement _powerCellMovement;
    private bool IsGameOver = false;
    private bool IsGameWon = false;

    public void EndGame(bool ReachedEndZone)
    {
        IsGameWon = ReachedEndZone;
        IsGameOver = true;
        SetGameplayState(false);
    }

    void Start()
    {
        _powerCellMovement = FindObjectOfType<PowerCellMovement>();
    }

    public void SetGameplayState(bool IsPlay)
    {
        // Looked up again on each call, since MenuManager's Start may call this before this Start
        // has run.
        _powerCellMovement = FindObjectOfType<PowerCellMovement>();
        _powerCellMovement.Ismoving = IsPlay;
    }

    public void RestartGame()
    {
        SceneManager.LoadScene(0);
    }
}
