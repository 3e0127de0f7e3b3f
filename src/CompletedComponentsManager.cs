/*
 * Feeds recipes from recipeSOList in list order while the game is playing and checks delivered
 * boxes against them. Update adds one recipe every five seconds, keeps at most four waiting, and
 * stops after the last one. CompleteComponent removes the first waiting recipe a box matches and
 * raises success or failure events. The subscription to GameManager happens in Start, so
 * GameManager.Instance must be set by then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CompletedComponentsManager : MonoBehaviour
{
    public static CompletedComponentsManager Instance { get; private set; }

    public event EventHandler OnComponentRecipeSpawned;
    public event EventHandler OnComponentRecipeCompleted;
    public event EventHandler OnComponentRecipeSuccess;
    public event EventHandler OnComponentRecipeFailed;

    [SerializeField] private RecipeSOList recipeSOList;

    /// <summary>
    /// Holds recipes that were spawned but not yet delivered. GetNotCompletedComponentsRecipies
    /// hands out this same list, so callers see later changes.
    /// </summary>
    private List<RecipeSO> notCompletedComponents;
    private float spawnTimer;
    private float spawnTimeValue = 5f;

    int recipeID;
    int numOfTotalRecipes;
    int numOfRecipesAtTime = 4;

    bool isGamePlaying;

    private void Awake(){
        Instance = this;

        numOfTotalRecipes = recipeSOList.recipes.Count;
        notCompletedComponents = new List<RecipeSO>();
        isGamePlaying = false;
    }

    private void Start(){
        GameManager.Instance.OnStateChange += GameManager_OnStateChange;
    }

    private void GameManager_OnStateChange(object sender, EventArgs e){
        if(GameManager.Instance.IsGamePlaying()){
            isGamePlaying = true;
        }
        else
            isGamePlaying = false;
    }

    private void Update(){
        if(!isGamePlaying)
            return;
        
        // recipeID counts recipes already spawned. Once it reaches the list length, nothing more
        // spawns.
        if(recipeID == recipeSOList.recipes.Count)
            return;

        // spawnTimer starts at 0, so the first recipe appears on the first playing frame. With
        // four waiting the timer still resets, so the next recipe waits for the next five-second
        // lapse after a slot frees.
        spawnTimer -= Time.deltaTime;

        if(spawnTimer <= 0f){
            spawnTimer = spawnTimeValue;

            if(notCompletedComponents.Count < numOfRecipesAtTime){
               
                RecipeSO waitingRecipeSO = recipeSOList.recipes[recipeID];
                recipeID++;

                notCompletedComponents.Add(waitingRecipeSO);

                OnComponentRecipeSpawned?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public void CompleteComponent(BoxRocketLabObject boxRocketLabObject){
        foreach(RecipeSO notCompletedComponentsSO in notCompletedComponents) {
            // A box matches when it has as many elements as the recipe and every recipe element is
            // found in it, in any order. For example, recipe A, B accepts box B, A but not box A,
            // C.
            if(notCompletedComponentsSO.rocketLabObjectSOList.Count == boxRocketLabObject.GetRocketLabObjectSOList().Count){
                //Same number of elems in recipe
                bool boxContentsMatchesRecipe = true;
                foreach(RocketLabSO recipeRocketLabSO in notCompletedComponentsSO.rocketLabObjectSOList){
                    //Looping through all elements in the recipe;
                    bool ingredientFound = false;
                    foreach(RocketLabSO boxRocketLabSO in boxRocketLabObject.GetRocketLabObjectSOList()){
                        //Looping through all ingredients in the box
                        if(recipeRocketLabSO == boxRocketLabSO){
                            //Ingredients match
                            ingredientFound = true;
                            break;
                        }
                    }
                    if(!ingredientFound){
                        //This receipe element was not in the box
                        boxContentsMatchesRecipe = false;
                    } 
                }
                if(boxContentsMatchesRecipe){
                    //Player delived correct recipe
                    notCompletedComponents.Remove(notCompletedComponentsSO);
                    
                    OnComponentRecipeCompleted?.Invoke(this, EventArgs.Empty);
                    OnComponentRecipeSuccess?.Invoke(this, EventArgs.Empty);
                    return;
                }
            }
        }
        //No matches found
        OnComponentRecipeFailed?.Invoke(this, EventArgs.Empty);
    }

    public List<RecipeSO> GetNotCompletedComponentsRecipies() {
        return notCompletedComponents;
    }
}
