/*
 * Runs the round as a state machine. It waits in WaitingToStart until E is pressed, counts down 3
 * s, plays for playingTimerMax (90 s unless set in the inspector), then stays in GameOver, which
 * nothing leaves. Every state change raises OnStateChange. Escape toggles pause by setting
 * Time.timeScale. Instance is set in Awake, so other scripts should read it from Start on.
 */
using System;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    public event EventHandler OnStateChange;
    public event EventHandler OnPaused;
    public event EventHandler OnUnPaused;

    private enum State {
        WaitingToStart,
        Countdown,
        GamePlaying,
        GameOver,
    }

    [SerializeField] private float playingTimerMax = 90f;

    private State state;
    /// <summary>
    /// Both timers shrink by the scaled deltaTime, so pausing freezes them. playingTimer is only
    /// filled from playingTimerMax once the countdown ends.
    /// </summary>
    private float countdownTimer = 3f;
    private float playingTimer;
    private bool isGamePaused;

    private void Awake(){
        Instance = this;

        state = State.WaitingToStart;
    }

    private void Update(){
        // Escape is checked before the state switch and in every state, so the game can be paused
        // before it starts and after it is over.
        if(Input.GetKeyDown(KeyCode.Escape)){
            PauseGame();
        }

        switch(state){
            case State.WaitingToStart:
                // The tutorial asks for E to start.
                if(Input.GetKeyDown(KeyCode.E)){
                    ChangeState(State.Countdown);
                }
                break;
            case State.Countdown:
                countdownTimer -= Time.deltaTime;
                // The test is strictly below zero, so the state changes on the first frame after
                // the timer has passed 0, not on the frame that reaches it exactly.
                if(countdownTimer < 0f){
                    playingTimer = playingTimerMax;
                    ChangeState(State.GamePlaying);
                }
                break;
            case State.GamePlaying:
                playingTimer -= Time.deltaTime;
                if(playingTimer < 0f){
                    ChangeState(State.GameOver);
                }
                break;
        }
    }

    private void ChangeState(State state){
        this.state = state;
        OnStateChange?.Invoke(this, EventArgs.Empty);
    }

    public bool IsCountdown(){
        return state == State.Countdown;
    }

    public bool IsGamePlaying(){
        return state == State.GamePlaying;
    }

    public bool IsGameOver(){
        return state == State.GameOver;
    }

    public float GetCountdownTimer(){
        return countdownTimer;
    }

    public float GetPlayingTimer(){
        return playingTimer;
    }

    public void PauseGame(){
        isGamePaused = !isGamePaused;
        if(isGamePaused){
            // With timeScale at 0, deltaTime is 0 and the timers stop. Update still runs, which is
            // what lets a second Escape unpause.
            Time.timeScale = 0f;
            OnPaused?.Invoke(this, EventArgs.Empty);
        } else {
            Time.timeScale = 1f;
            OnUnPaused?.Invoke(this, EventArgs.Empty);
        }
    }
}
