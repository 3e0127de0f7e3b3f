/*
 * An options panel, reached through a static instance, whose buttons step the sound-effect and
 * music volumes and refresh their labels. It sets its labels and then starts hidden. It closes
 * with its exit button and also closes whenever the game manager raises its unpaused event.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OptionsUI : MonoBehaviour
{
    public static OptionsUI Instance { get; private set; }
    [SerializeField] private Button soundEffectsButton;
    [SerializeField] private Button musicButton;
    [SerializeField] private Button exitButton;
    [SerializeField] private TextMeshProUGUI soundEffectsText;
    [SerializeField] private TextMeshProUGUI musicText;

    private void Awake() 
    {
        // This is assigned in Awake so other objects, such as the pause menu's options button, can
        // reach the panel even though Start hides it.
        Instance = this;

        soundEffectsButton.onClick.AddListener(() => {
            GameSounds.Instance.ChangeVolume();
            UpdateText();
        });

        musicButton.onClick.AddListener(() => {
            GameMusicManager.Instance.ChangeVolume();
            UpdateText();
        });

        exitButton.onClick.AddListener(() => {
            HideOptionsUI();
        });
    }

    private void Start()
    {
        GameManager.Instance.OnUnPaused += GameManager_OnUnPaused;

        UpdateText();
        HideOptionsUI();
    }

    private void GameManager_OnUnPaused(object sender, System.EventArgs e)
    {
        HideOptionsUI();
    }

    private void UpdateText()
    {
        // Volumes are scaled by 10 and rounded for display, so 0.7 shows as 7.
        int soundEffectsVolumeText = (int) Mathf.Round(GameSounds.Instance.GetVolume() * 10f);
        int musicVolumeText = (int) Mathf.Round(GameMusicManager.Instance.GetVolume() * 10f);

        soundEffectsText.text = "Zvučni Efekti: " + soundEffectsVolumeText;
        musicText.text = "Muzika: " + musicVolumeText;
    }

    public void ShowOptionsUI()
    {
        gameObject.SetActive(true);
    }

    public void HideOptionsUI()
    {
        gameObject.SetActive(false);
    }
}
