/*
 * Shows a component counter's progress as an image fill, starting empty and hidden until the first
 * progress event.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ProgressBarUI : MonoBehaviour
{
    [SerializeField] private ComponentCounter componentCounter;
    [SerializeField] private Image progressBarImage;

    private void Start() 
    {
        progressBarImage.fillAmount = 0f;

        componentCounter.OnComponentProgressChanged += ComponentCounter_OnComponentProgressChanged;

        HideProgressBar();
    }

    private void ComponentCounter_OnComponentProgressChanged(object sender, ComponentCounter.OnComponentProgressChangedArgs e)
    {
        progressBarImage.fillAmount = e.progress;

        // Only an exact 1 hides the bar. Any other value, 0 included, shows it, so 0.5 gives a
        // half-filled, visible bar.
        if (e.progress == 1f)
        HideProgressBar();
        else
        ShowProgressBar();
    }

    private void ShowProgressBar()
    {
        gameObject.SetActive(true);
    }

    private void HideProgressBar()
    {
        gameObject.SetActive(false);
    }
}
