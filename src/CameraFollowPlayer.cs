using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour
{
    [SerializeField] private Transform follow;
    
    private void LateUpdate() {
        Vector3 tmp = follow.position;
        // Keep the camera's own height so only the horizontal position tracks the target.
        tmp.y = transform.position.y;
        transform.position = tmp;
    }
}
