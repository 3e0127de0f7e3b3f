/*
 * Tracks the target's x and z after movement in LateUpdate, keeping its own height.
 */
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour
{
    [SerializeField] private Transform follow;
    
    private void LateUpdate() {
        Vector3 pos = follow.position;
        pos.y = transform.position.y;
        transform.position = pos;
    }
}
