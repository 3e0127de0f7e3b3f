/*
 * Shows the completed-recipe count and the whole playing seconds while the game is playing, and
 * hides otherwise. The count keeps growing from the completion event even while the panel is
 * hidden, and Update refreshes the text only while the panel is active.
 */
using UnityEngine;
using TMPro;

public class CompletedCountUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI completedCountText;

    private int completedCount;

    private void Start() 
    {
        CompletedComponentsManager.Instance.OnComponentRecipeCompleted += CompletedComponentsManager_OnComponentRecipeCompleted;
        GameManager.Instance.OnStateChange += GameManager_OnStateChange;

        completedCount = 0;

        HideCompletedCount();
    }

    private void CompletedComponentsManager_OnComponentRecipeCompleted(object sender, System.EventArgs e)
    {
        completedCount++;
    }

    private void Update() 
    {
        int playingTime = (int)GameManager.Instance.GetPlayingTimer();
        // The cast truncates, so 3 completions at a timer of 42.8 give "3/7 42s"; the 7 is a fixed
        // denominator in the text.
        completedCountText.text = string.Format("{0}/7 {1}s", completedCount, playingTime);
    }

    private void GameManager_OnStateChange(object sender, System.EventArgs e)
    {
        if (GameManager.Instance.IsGamePlaying())
        {
            ShowCompletedCount();
        }
        else
        {
            HideCompletedCount();
        }
    }

    private void ShowCompletedCount()
    {
        gameObject.SetActive(true);
    }

    private void HideCompletedCount()
    {
        gameObject.SetActive(false);
    }
}
