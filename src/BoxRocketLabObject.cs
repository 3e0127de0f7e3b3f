/*
 * Holds the made parts placed in a box. TryAddComponent accepts a RocketLabSO only if it is in the
 * serialized validRocketLabSOList and not yet in the box. On success it records the part and
 * raises OnComponentAdded with that part; on refusal it returns false and changes nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoxRocketLabObject : RocketLabObject
{
    public event EventHandler<OnComponentAddedEventArgs> OnComponentAdded;
    public class OnComponentAddedEventArgs : EventArgs{
        public RocketLabSO rocketLabObjectSO;
    }

    [SerializeField] private List<RocketLabSO> validRocketLabSOList;

    private List<RocketLabSO> rocketLabObjectSOList = new List<RocketLabSO>();

    public bool TryAddComponent(RocketLabSO rocketLabSO){
        // Only accepted objects go in, each of them once.
        if(!validRocketLabSOList.Contains(rocketLabSO) || rocketLabObjectSOList.Contains(rocketLabSO)){
            return false;
        }

        rocketLabObjectSOList.Add(rocketLabSO);

        OnComponentAdded?.Invoke(this, new OnComponentAddedEventArgs{rocketLabObjectSO = rocketLabSO});
        return true;
    }

    /// <summary>
    /// Returns the box's own list, not a copy, so a caller that edits it changes what the box
    /// holds.
    /// </summary>
    public List<RocketLabSO> GetRocketLabObjectSOList(){
        return rocketLabObjectSOList;
    }
}
