/*
 * Takes a box from the player and hands it to CompletedComponentsManager for checking. It then
 * destroys the box whether or not it matched a recipe.
 */
using UnityEngine;

public class CompleteComponentCounter : BaseCounter
{
    public override void Interact(Player player){
        if(player.HasRocketLabObject()){
            if(player.GetRocketLabObject().TryGetBox(out BoxRocketLabObject boxRocketLabObject)){
                CompletedComponentsManager.Instance.CompleteComponent(boxRocketLabObject);
                player.GetRocketLabObject().DestroySelf();
            }
        }
    }
}
