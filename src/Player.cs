/*
 * Moves the player with WASD while the game is playing and lets E and F act on the nearest counter
 * within interactDistance. It also holds one RocketLabObject at rocketLabObjectHoldPoint through
 * IRocketLabObjectParent, which counters use to hand objects to and from the player.
 */
using UnityEngine;

public class Player : MonoBehaviour, IRocketLabObjectParent
{
    [SerializeField] private float moveSpeed = 5f;
    [SerializeField] private float interactDistance = 2f;
    [SerializeField] private Transform rocketLabObjectHoldPoint;

    private RocketLabObject rocketLabObject;

    private void Update(){
        // Outside GamePlaying nothing moves and no counter is used, so an E pressed while waiting
        // only starts the countdown in GameManager.
        if(!GameManager.Instance.IsGamePlaying()){
            return;
        }

        HandleMovement();

        BaseCounter selectedCounter = GetSelectedCounter();
        if(selectedCounter != null){
            if(Input.GetKeyDown(KeyCode.E)){
                selectedCounter.Interact(this);
            }
            if(Input.GetKeyDown(KeyCode.F)){
                selectedCounter.InteractAlternate(this);
            }
        }
    }

    private void HandleMovement(){
        Vector3 moveDir = Vector3.zero;
        if(Input.GetKey(KeyCode.W)) moveDir.z += 1f;
        if(Input.GetKey(KeyCode.S)) moveDir.z -= 1f;
        if(Input.GetKey(KeyCode.A)) moveDir.x -= 1f;
        if(Input.GetKey(KeyCode.D)) moveDir.x += 1f;

        if(moveDir.magnitude > 0f){
            // Normalizing keeps diagonals at the same speed: with W and D held, each axis moves
            // about 0.07 per 0.02 s frame instead of 0.1.
            moveDir = moveDir.normalized;
            transform.position += moveDir * moveSpeed * Time.deltaTime;
            // Facing follows the last movement but does not affect selection, which goes by
            // distance only.
            transform.forward = moveDir;
        }
    }

    private BaseCounter GetSelectedCounter(){
        // The nearest counter within reach is the one E and F act on.
        BaseCounter selectedCounter = null;
        // Starting at interactDistance leaves out every counter farther than 2. Because the test
        // is <=, a counter at the same distance found later wins. From the origin, the counter at
        // (0, 0, 1.5) is 1.5 away and is chosen, and the one at (2, 0, 1.5) is 2.5 away and is
        // not.
        float selectedDistance = interactDistance;
        foreach(BaseCounter baseCounter in FindObjectsOfType<BaseCounter>()){
            float distance = Vector3.Distance(transform.position, baseCounter.transform.position);
            if(distance <= selectedDistance){
                selectedCounter = baseCounter;
                selectedDistance = distance;
            }
        }
        return selectedCounter;
    }

    public Transform GetRocketLabObjectFollowTransform(){
        return rocketLabObjectHoldPoint;
    }

    public void SetRocketLabObject(RocketLabObject rocketLabObject){
        this.rocketLabObject = rocketLabObject;
    }

    public RocketLabObject GetRocketLabObject(){
        return rocketLabObject;
    }

    public void ClearRocketLabObject(){
        rocketLabObject = null;
    }

    public bool HasRocketLabObject(){
        return rocketLabObject != null;
    }
}
