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

        OnComponentAddedEventArgs tmp = new OnComponentAddedEventArgs();
        tmp.rocketLabObjectSO = rocketLabSO;
        OnComponentAdded?.Invoke(this, tmp);
        return true;
    }

    public List<RocketLabSO> GetRocketLabObjectSOList(){
        return rocketLabObjectSOList;
    }
}
