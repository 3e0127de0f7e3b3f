/*
 * Turns an input object into its recipe's output after enough alternate interactions. Interact
 * only accepts objects listed as an input in componentRecipeSOArray, and it resets progress.
 * InteractAlternate adds one step per call and, at the recipe's completeComponentValue, replaces
 * the input with the output on this counter. Progress events carry a 0 to 1 fraction, and the
 * static events report each step and each finish across all counters.
 */
using System;
using UnityEngine;

public class ComponentCounter : BaseCounter
{
    public static event EventHandler OnEachMake;
    public static event EventHandler OnCompleteMake;
    

    public class OnComponentProgressChangedArgs : EventArgs{
        public float progress;
    }
    public event EventHandler<OnComponentProgressChangedArgs> OnComponentProgressChanged;
    public event EventHandler OnMake;

    /// <summary>
    /// Hides BaseCounter.ResetStaticFields and clears only this class's two events. OnElementPlaced
    /// is cleared by the base version.
    /// </summary>
    public new static void ResetStaticFields(){
        OnEachMake = null;
        OnCompleteMake = null;
    }

    [SerializeField] private ComponentRecipeSO[] componentRecipeSOArray;

    /// <summary>
    /// Counts steps done on the current object and is reset to 0 when a new object is placed.
    /// </summary>
    private int completeComponentProgress;

    public override void Interact(Player player){
        if(!HasRocketLabObject()){
            //There is no rocketLabObject here
            if(player.HasRocketLabObject() && HasComponentRecipe(player.GetRocketLabObject().GetRocketLabObjectSO())){
                player.GetRocketLabObject().SetRocketLabObjectParent(this);   

                completeComponentProgress = 0;
                
                ComponentRecipeSO componentRecipeSO = GetComponentRecipeSO(GetRocketLabObject().GetRocketLabObjectSO());
                // The float cast avoids integer division. Progress starts at 0 here.
                OnComponentProgressChanged?.Invoke(this, new OnComponentProgressChangedArgs{
                    progress = (float)completeComponentProgress/componentRecipeSO.completeComponentValue
                });
            }
        } else {
            //There is a rocketLabObject here
            if(player.HasRocketLabObject()){
                // As on a clear counter, the counter's object can be merged into a box the player
                // holds. Only the player's object is checked for a box.
                if(player.GetRocketLabObject().TryGetBox(out BoxRocketLabObject boxRocketLabObject)){
                    if(boxRocketLabObject.TryAddComponent(GetRocketLabObject().GetRocketLabObjectSO())){
                        GetRocketLabObject().DestroySelf();
                        // Only a full bar hides, so taking the object away reports it full.
                        OnComponentProgressChanged?.Invoke(this, new OnComponentProgressChangedArgs{progress = 1f});
                    }
                }
            } else {
                GetRocketLabObject().SetRocketLabObjectParent(player);
                OnComponentProgressChanged?.Invoke(this, new OnComponentProgressChangedArgs{progress = 1f});
            }
        }
    }

    public override void InteractAlternate(Player player){
        if(HasRocketLabObject() && HasComponentRecipe(GetRocketLabObject().GetRocketLabObjectSO())){
            completeComponentProgress += 1;
            // OnMake fires on every press. Below, exactly one of OnEachMake or OnCompleteMake
            // fires.
            OnMake?.Invoke(this, EventArgs.Empty);
            ComponentRecipeSO componentRecipeSO = GetComponentRecipeSO(GetRocketLabObject().GetRocketLabObjectSO());

            // With completeComponentValue 3, presses give 0.33, 0.67 and then 1, at which point
            // the output spawns.
            OnComponentProgressChanged?.Invoke(this, new OnComponentProgressChangedArgs{
                progress = (float)completeComponentProgress/componentRecipeSO.completeComponentValue
            });
            if(completeComponentProgress >= componentRecipeSO.completeComponentValue){
                // The output is looked up before DestroySelf, while the counter still holds the
                // input object.
                RocketLabSO outputRocketLabSO = GetOutputForInputRocketLabObjectSO(GetRocketLabObject().GetRocketLabObjectSO());

                GetRocketLabObject().DestroySelf();

                OnCompleteMake?.Invoke(this, EventArgs.Empty);

                // The output is spawned with this counter as its parent, so it waits here to be
                // picked up.
                RocketLabObject.SpawnRocketLabObject(outputRocketLabSO, this);
            }
            else{
                OnEachMake?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    private bool HasComponentRecipe(RocketLabSO inputRocketLabSO){
        return GetComponentRecipeSO(inputRocketLabSO) != null;
    }

    /// <summary>
    /// Runs a linear search and returns the first recipe whose inputObject matches, or null.
    /// </summary>
    private ComponentRecipeSO GetComponentRecipeSO(RocketLabSO inputRocketLabSO){
        foreach(ComponentRecipeSO componentRecipeSO in componentRecipeSOArray){
            if(componentRecipeSO.inputObject == inputRocketLabSO){
                return componentRecipeSO;
            }
        }
        return null;
    }

    private  RocketLabSO GetOutputForInputRocketLabObjectSO(RocketLabSO inputRocketLabSO){
        ComponentRecipeSO componentRecipeSO = GetComponentRecipeSO(inputRocketLabSO);
        if(componentRecipeSO != null){
            return componentRecipeSO.outputObject;
        }
        else{
            return null;
        }
    }
}
