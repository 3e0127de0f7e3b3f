/*
 * Shows the parts of a box model that match components added to the box. At Start every listed
 * GameObject is hidden. Each OnComponentAdded then activates every entry whose RocketLabSO equals
 * the added one, so several entries for the same SO all turn on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoxComponentsComplete : MonoBehaviour{
    [Serializable]
    public struct RocketLabObjectSOGameObject {
        public RocketLabSO rocketLabObjectSO;
        public GameObject gameObject;
    }

    [SerializeField] private BoxRocketLabObject boxRocketLabObject;
    [SerializeField] private List<RocketLabObjectSOGameObject> rocketLabObjectSOGameObjectList;

    private void Start(){
        boxRocketLabObject.OnComponentAdded += BoxRocketLabObject_OnComponentAdded;

        // Nothing is shown until a component is added, and entries are never hidden again here.
        foreach (RocketLabObjectSOGameObject rocketLabObjectSOGameObject in rocketLabObjectSOGameObjectList){
            rocketLabObjectSOGameObject.gameObject.SetActive(false);
        }
    }

    private void BoxRocketLabObject_OnComponentAdded(object sender, BoxRocketLabObject.OnComponentAddedEventArgs e){
        foreach (RocketLabObjectSOGameObject rocketLabObjectSOGameObject in rocketLabObjectSOGameObjectList){
            if(rocketLabObjectSOGameObject.rocketLabObjectSO == e.rocketLabObjectSO){
                rocketLabObjectSOGameObject.gameObject.SetActive(true);
            }
        }
    }
}
