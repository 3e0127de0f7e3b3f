/*
 * Presents the end-of-game panel with the number of completed recipes and buttons that return to
 * the main menu or reload the game scene. It keeps its own completion count from the event, starts
 * hidden, and appears when the state changes to game over.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;


public class GameOverUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI componentsCompletedNumber;
    [SerializeField] private Button mainMenuButton;
    [SerializeField] private Button playAgainButton;

    
    private int completedCount;


    private void Start()
    {
        CompletedComponentsManager.Instance.OnComponentRecipeCompleted += CompletedComponentsManager_OnComponentRecipeCompleted;
        GameManager.Instance.OnStateChange += GameManager_OnStateChange;

        completedCount = 0;

        mainMenuButton.onClick.AddListener(() =>
        {
            LoadScene.Load("MainMenuScene");
        });

        playAgainButton.onClick.AddListener(() =>
        {
            LoadScene.Load("GameScene");
        });

        HideGameOver();
    }

    private void CompletedComponentsManager_OnComponentRecipeCompleted(object sender, System.EventArgs e)
    {
        completedCount++;
    }

    private void GameManager_OnStateChange(object sender, System.EventArgs e)
    {
        if (GameManager.Instance.IsGameOver())
        {
            // The cursor is unlocked and made visible so the panel's buttons can be clicked with
            // the mouse.
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            // The text is written just before the panel is shown, so 5 completions give "5/7".
            componentsCompletedNumber.text = string.Format("{0}/7", completedCount);

            ShowGameOver();
        }
        else
        {
            HideGameOver();
        }
    }

    private void ShowGameOver()
    {
        gameObject.SetActive(true);
    }

    private void HideGameOver()
    {
        gameObject.SetActive(false);
    }
}
