/*
 * Shows the pre-game countdown as whole numbers only while the game manager reports the countdown
 * state, and hides in any other state.
 */
using UnityEngine;
using TMPro;

public class CountdownToStartUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI countdownText;

    private void Start() 
    {
        GameManager.Instance.OnStateChange += GameManager_OnStateChange;

        HideCountdown();
    }

    private void Update() 
    {
        int countdownNumber = (int)GameManager.Instance.GetCountdownTimer();

        // The cast truncates, so a timer of 2.7 shows "2", and anything below 1 becomes 0 and
        // shows the fixed word instead.
        countdownText.text = countdownNumber == 0 ? "KRENI!" : countdownNumber.ToString();
    }

    private void GameManager_OnStateChange(object sender, System.EventArgs e)
	{
        if (GameManager.Instance.IsCountdown())
        {
            ShowCountdown();
        }
        else
        {
            HideCountdown();
        }
	}

    private void ShowCountdown()
    {
        gameObject.SetActive(true);
    }

    private void HideCountdown()
    {
        gameObject.SetActive(false);
    }
}
