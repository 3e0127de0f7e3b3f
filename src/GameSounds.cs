/*
 * Plays a sound for each game event at a volume kept in tenths. Start subscribes to the static
 * placement and making events of BaseCounter and ComponentCounter, and to the success and failure
 * events of CompletedComponentsManager.Instance, which must already be set by then. Counter sounds
 * play at the sender's position and order sounds at this object's position.
 */
using System;
using UnityEngine;

public class GameSounds : MonoBehaviour
{
    public static GameSounds Instance { get; private set; }

    [SerializeField] private AudioClip elementPlacedClip;
    [SerializeField] private AudioClip eachMakeClip;
    [SerializeField] private AudioClip completeMakeClip;
    [SerializeField] private AudioClip recipeSuccessClip;
    [SerializeField] private AudioClip recipeFailedClip;

    // Tenths, so ten steps reach exactly 1 before wrapping to 0.
    private int volumeStep = 10;

    private void Awake(){
        Instance = this;
    }

    private void Start(){
        // These events are static and outlive a scene; LoadScene resets them before loading so
        // that handlers of a discarded GameSounds are not kept.
        BaseCounter.OnElementPlaced += BaseCounter_OnElementPlaced;
        ComponentCounter.OnEachMake += ComponentCounter_OnEachMake;
        ComponentCounter.OnCompleteMake += ComponentCounter_OnCompleteMake;
        CompletedComponentsManager.Instance.OnComponentRecipeSuccess += CompletedComponentsManager_OnComponentRecipeSuccess;
        CompletedComponentsManager.Instance.OnComponentRecipeFailed += CompletedComponentsManager_OnComponentRecipeFailed;
    }

    private void BaseCounter_OnElementPlaced(object sender, EventArgs e){
        // The cast needs the event to be raised with the counter as sender; any other sender
        // throws InvalidCastException.
        PlaySound(elementPlacedClip, ((BaseCounter)sender).transform.position);
    }

    private void ComponentCounter_OnEachMake(object sender, EventArgs e){
        PlaySound(eachMakeClip, ((ComponentCounter)sender).transform.position);
    }

    private void ComponentCounter_OnCompleteMake(object sender, EventArgs e){
        PlaySound(completeMakeClip, ((ComponentCounter)sender).transform.position);
    }

    private void CompletedComponentsManager_OnComponentRecipeSuccess(object sender, EventArgs e){
        PlaySound(recipeSuccessClip, transform.position);
    }

    private void CompletedComponentsManager_OnComponentRecipeFailed(object sender, EventArgs e){
        PlaySound(recipeFailedClip, transform.position);
    }

    private void PlaySound(AudioClip audioClip, Vector3 position){
        AudioSource.PlayClipAtPoint(audioClip, position, GetVolume());
    }

    public void ChangeVolume(){
        // The volume starts full and wraps: 10 goes to 0, then 1, 2, and so on, so one press from
        // the start mutes the effects.
        volumeStep = (volumeStep + 1) % 11;
    }

    public float GetVolume(){
        return volumeStep / 10f;
    }
}
