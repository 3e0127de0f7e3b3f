/*
 * Lets a counter hold any object, swap it with the player, or merge it into a box.
 */
using UnityEngine;

public class ClearCounter : BaseCounter
{
    public event System.EventHandler OnPlayerGrabbedObject;

    /// <summary>
    /// An empty counter takes what the player holds. A full one gives its object to an empty-handed
    /// player.
    /// </summary>
    public override void Interact(Player player){
        if(!HasRocketLabObject()){
            if(player.HasRocketLabObject()){
                player.GetRocketLabObject().SetRocketLabObjectParent(this);
            }
        }
        else{
            if(player.HasRocketLabObject()){
                // With both holding, the player's box is tried first, then the counter's box. If
                // TryAddComponent refuses, nothing moves.
                if(player.GetRocketLabObject().TryGetBox(out BoxRocketLabObject boxRocketLabObject)){
                    if(boxRocketLabObject.TryAddComponent(GetRocketLabObject().GetRocketLabObjectSO())){
                        GetRocketLabObject().DestroySelf();
                    }
                }
                else if(GetRocketLabObject().TryGetBox(out boxRocketLabObject)){
                    if(boxRocketLabObject.TryAddComponent(player.GetRocketLabObject().GetRocketLabObjectSO())){
                        player.GetRocketLabObject().DestroySelf();
                    }
                }
            }
            else{
                GetRocketLabObject().SetRocketLabObjectParent(player);
            }
        }
    }
}
