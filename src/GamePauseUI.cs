/*
 * A pause menu that appears on the game manager's paused event, hides on its unpaused event, and
 * starts hidden. Its buttons go to the main menu, call the manager's PauseGame, or open the
 * options panel through its static instance.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GamePauseUI : MonoBehaviour
{
    [SerializeField] private Button mainMenueButton;
    [SerializeField] private Button continueButton;
    [SerializeField] private Button optionsButton;

    private void Awake() 
    {
        mainMenueButton.onClick.AddListener(() => {
            LoadScene.Load("MainMenuScene");
        });

        continueButton.onClick.AddListener(() => {
            // The panel does not hide itself here; it disappears only when the manager raises
            // OnUnPaused.
            GameManager.Instance.PauseGame();
        });

        optionsButton.onClick.AddListener(() => {
            OptionsUI.Instance.ShowOptionsUI();
        });
    }

    private void Start() 
    {
        GameManager.Instance.OnPaused += GameManager_OnPaused;
        GameManager.Instance.OnUnPaused += GameManager_OnUnPaused;
    
        HideGamePause();
    }

    private void GameManager_OnUnPaused(object sender, System.EventArgs e)
    {
        HideGamePause();
    }

    private void GameManager_OnPaused(object sender, System.EventArgs e)
    {
        ShowGamePause();
    }



    private void ShowGamePause()
    {
        gameObject.SetActive(true);
    }

    private void HideGamePause()
    {
        gameObject.SetActive(false);
    }
}
