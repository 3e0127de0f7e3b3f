/*
 * Moves this transform over the followed target every frame, keeping its own height, looking
 * straight down and turning with the target's yaw.
 */
using UnityEngine;

public class MinimapUI : MonoBehaviour
{
    [SerializeField] private Transform follow;

    private void LateUpdate()
    {
        Vector3 pos = follow.position;

        pos.y = transform.position.y;
        transform.position = pos;

        transform.rotation = Quaternion.Euler(90f, follow.eulerAngles.y, 0f);
    }
}
