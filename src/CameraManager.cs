/*
 * Switches between a free-look and a fixed Cinemachine camera by swapping their priorities, since
 * Cinemachine shows the camera with the higher value. Q toggles between them, and IsMainCameraOn
 * reports the current choice.
 */
using Cinemachine;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public static CameraManager Instance { get; private set; }
    
    [SerializeField] private CinemachineFreeLook cameraMain;
    [SerializeField] private CinemachineVirtualCamera cameraSecondary;

    [SerializeField] private Player player;

    private bool isMainCameraOn = true;

    private void Awake(){
        Instance = this;

        // Starts with the main camera live, matching the initial isMainCameraOn.
        cameraMain.Priority = 10;
        cameraSecondary.Priority = 9;
    }

    private void Update(){    
        if (Input.GetKeyDown(KeyCode.Q)) {
            if (isMainCameraOn){
                isMainCameraOn = false;

                cameraMain.Priority = 9;
                cameraSecondary.Priority = 10;
            }
            else { 
                isMainCameraOn = true;

                cameraMain.Priority = 10;
                cameraSecondary.Priority = 9;
            }
        } 
    }

    public bool IsMainCameraOn(){
        return isMainCameraOn;
    }
}
