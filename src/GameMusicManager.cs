/*
 * Sets the music volume in whole tenths: Awake finds the AudioSource on the same object and
 * applies the starting 0.3, and each ChangeVolume steps it and applies it again.
 */
using UnityEngine;

public class GameMusicManager : MonoBehaviour
{
    public static GameMusicManager Instance { get; private set; }

    private AudioSource audioSource;
    // Tenths, as in GameSounds.
    private int volumeStep = 3;

    private void Awake(){
        Instance = this;

        audioSource = GetComponent<AudioSource>();
        audioSource.volume = GetVolume();
    }

    public void ChangeVolume(){
        // The steps go 3, 4, …, 10, then wrap to 0.
        volumeStep = (volumeStep + 1) % 11;
        audioSource.volume = GetVolume();
    }

    public float GetVolume(){
        return volumeStep / 10f;
    }
}
