/*
 * Holds at most one RocketLabObject on a counter, placed at counterTopPoint, and raises one static
 * event whenever any counter receives a non-null object. Subclasses override Interact and
 * InteractAlternate with their own rules. The base versions only log an error.
 */
using System;
using UnityEngine;

public class BaseCounter : MonoBehaviour, IRocketLabObjectParent
{
    public static event EventHandler OnElementPlaced;
    /// <summary>
    /// Static events outlive scene objects, so this drops every subscriber.
    /// </summary>
    public static void ResetStaticFields(){
        OnElementPlaced = null;
    }

    [SerializeField] private Transform counterTopPoint;

    private RocketLabObject rocketLabObject;

    public virtual void Interact(Player player){
        Debug.LogError("This should never be triggered. BaseCounter.Interact();");
    }
    public virtual void InteractAlternate(Player player){
        Debug.LogError("This should never be triggered. BaseCounter.InteractAlternate();");
    }

    public Transform GetRocketLabObjectFollowTransform(){
        return counterTopPoint;
    }

    public void SetRocketLabObject(RocketLabObject rocketLabObject){
        this.rocketLabObject = rocketLabObject;

        // Clearing by passing null raises no event.
        if(rocketLabObject != null) {
            OnElementPlaced?.Invoke(this, EventArgs.Empty);
        }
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
