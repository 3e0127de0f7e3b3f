/*
 * Main menu buttons that load the game scene or quit the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenueUI : MonoBehaviour
{
    [SerializeField] private Button startGameButton;
    [SerializeField] private Button exitGameButton;

    private void Awake() 
    {
        startGameButton.onClick.AddListener(StartGameClick);
        exitGameButton.onClick.AddListener(ExitGameClick);

        // Time.timeScale is global and survives scene loads, so the menu restores normal speed
        // whatever the previous scene left.
        Time.timeScale = 1f;
    }

    private void StartGameClick()
    {
        LoadScene.Load("GameScene");
    }

    private void ExitGameClick()
    {
        Application.Quit();
    }
}
