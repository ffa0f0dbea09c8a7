/*
 * Shows the controls and starts the current level's enemies when play begins, toggles the
 * crosshair, and hides both at the end.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour
{
    public GameObject crossHair;
    public GameObject controls;

    public void StartMineGame()
    {
        controls.SetActive(true);
        GameController.Instance.currentLevel.InitEnemies();
    }

    public void ShowCrossHair(bool show)
    {
        crossHair.SetActive(show);
    }

    public void GameIsEnded()
    {
        controls.SetActive(false);
        crossHair.SetActive(false);
    }
}
