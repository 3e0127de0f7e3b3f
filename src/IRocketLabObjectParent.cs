/*
 * Something that holds at most one RocketLabObject and names the transform the held object is
 * placed at; Player implements it, and so do counters.
 */
using UnityEngine;

public interface IRocketLabObjectParent
{
    public Transform GetRocketLabObjectFollowTransform();

    public void SetRocketLabObject(RocketLabObject rocketLabObject);

    public RocketLabObject GetRocketLabObject();

    public void ClearRocketLabObject();

    public bool HasRocketLabObject();
}
