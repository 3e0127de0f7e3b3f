/*
 * Stocks up to three boxes on a timer and hands one to an empty-handed player. Spawn and removal
 * events let a visual mirror the count.
 */
using System;
using UnityEngine;

public class BoxCounter : BaseCounter
{
    public event EventHandler OnBoxSpawned;
    public event EventHandler OnBoxRemoved;

    [SerializeField] private float spawnTime;
    [SerializeField] private RocketLabSO boxObjectSO;

    private int numOfBoxes;
    private float spawnBoxTimer;


    private int maxNumOfBoxes = 3;

    private void Update(){
        spawnBoxTimer += Time.deltaTime;
        
        // The timer resets even when the stock is full. With spawnTime 2, a taken box is replaced
        // at the next 2-second lapse rather than at once.
        if(spawnBoxTimer > spawnTime) {
            spawnBoxTimer = 0f;

            if(numOfBoxes < maxNumOfBoxes){
                numOfBoxes += 1;
                OnBoxSpawned?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public override void Interact(Player player){
        if(!player.HasRocketLabObject()){
            if(numOfBoxes > 0){
                numOfBoxes -= 1;
                RocketLabObject.SpawnRocketLabObject(boxObjectSO, player);
                OnBoxRemoved?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
