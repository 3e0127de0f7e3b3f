/*
 * A part in the world, tied to its RocketLabSO. It always sits under the follow transform of the
 * one IRocketLabObjectParent that holds it. SetRocketLabObjectParent moves it between holders,
 * SpawnRocketLabObject makes a copy from the prefab and places it, and DestroySelf empties its
 * holder before removing it.
 */
using UnityEngine;

public class RocketLabObject : MonoBehaviour
{
    [SerializeField] private RocketLabSO rocketLabSO;

    private IRocketLabObjectParent rocketLabObjectParent;

    public RocketLabSO GetRocketLabObjectSO(){
        return rocketLabSO;
    }

    public void SetRocketLabObjectParent(IRocketLabObjectParent rocketLabObjectParent){
        // Emptying the old holder first keeps the object from being listed by two holders at once.
        if(this.rocketLabObjectParent != null){
            this.rocketLabObjectParent.ClearRocketLabObject();
        }

        this.rocketLabObjectParent = rocketLabObjectParent;
        rocketLabObjectParent.SetRocketLabObject(this);

        transform.parent = rocketLabObjectParent.GetRocketLabObjectFollowTransform();
        // The object is reparented, then snapped onto the follow point, so its position is always
        // relative to that point.
        transform.localPosition = Vector3.zero;
    }

    public void DestroySelf(){
        // This needs a holder to have been set; every object made by SpawnRocketLabObject has one.
        rocketLabObjectParent.ClearRocketLabObject();
        Destroy(gameObject);
    }

    public bool TryGetBox(out BoxRocketLabObject boxRocketLabObject){
        boxRocketLabObject = this as BoxRocketLabObject;
        // The cast gives null for a plain part, so this returns true only for a box.
        return boxRocketLabObject != null;
    }

    public static RocketLabObject SpawnRocketLabObject(RocketLabSO rocketLabSO, IRocketLabObjectParent rocketLabObjectParent){
        // The copy is made from the prefab on the RocketLabSO, and that prefab must carry a
        // RocketLabObject or the next call gets null.
        Transform rocketLabObjectTransform = Instantiate(rocketLabSO.prefab);
        RocketLabObject rocketLabObject = rocketLabObjectTransform.GetComponent<RocketLabObject>();

        rocketLabObject.SetRocketLabObjectParent(rocketLabObjectParent);
        return rocketLabObject;
    }
}
