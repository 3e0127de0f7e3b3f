/*
 * Keeps the tutorial panel visible from scene start until the game manager enters its countdown
 * state, then hides it; nothing here shows it again.
 */
using UnityEngine;
using TMPro;

public class TutorialUI : MonoBehaviour
{
    private void Start()
    {
        GameManager.Instance.OnStateChange += GameManager_OnStateChange;
        ShowTutorial();
    }

    private void GameManager_OnStateChange(object sender, System.EventArgs e)
    {
        if (GameManager.Instance.IsCountdown())
        {
            HideTutorial();
        }
    }

    private void ShowTutorial()
    {
        gameObject.SetActive(true);
    }

    private void HideTutorial()
    {
        gameObject.SetActive(false);
    }
}
