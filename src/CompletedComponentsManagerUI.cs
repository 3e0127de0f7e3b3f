/*
 * Shows the orders still open. Start subscribes to the spawned and completed events of
 * CompletedComponentsManager.Instance and draws once. Each redraw destroys every row except the
 * template, then clones the template once per entry of GetNotCompletedComponentsRecipies and hands
 * each copy its RecipeSO through ComponentRecipeUI.
 */
using UnityEngine;

public class CompletedComponentsManagerUI : MonoBehaviour
{
    [SerializeField] private Transform container;
    [SerializeField] private Transform recipeTemplate;

    private void Awake()
    {
        // The template is hidden in Awake, before Start's first UpdateVisual, so that only its
        // copies show as rows.
        recipeTemplate.gameObject.SetActive(false);
    }

    private void Start()
    {
        CompletedComponentsManager.Instance.OnComponentRecipeSpawned += CompletedComponentsManager_OnComponentRecipeSpawned;
        CompletedComponentsManager.Instance.OnComponentRecipeCompleted += CompletedComponentsManager_OnComponentRecipeCompleted;

        UpdateVisual();
    }

    private void CompletedComponentsManager_OnComponentRecipeSpawned(object sender, System.EventArgs e)
    {
        UpdateVisual();
    }

    private void CompletedComponentsManager_OnComponentRecipeCompleted(object sender, System.EventArgs e)
    {
        UpdateVisual();
    }

    private void UpdateVisual()
    {
        // The template stays in the container, so it is skipped.
        foreach (Transform child in container)
        {
            if (child == recipeTemplate) continue;

            Destroy(child.gameObject);
        }

        foreach (RecipeSO recipeSO in CompletedComponentsManager.Instance.GetNotCompletedComponentsRecipies())
        {
            Transform recipeTransform = Instantiate(recipeTemplate, container);

            // A copy of the hidden template is itself inactive, so it has to be switched on.
            recipeTransform.gameObject.SetActive(true);
            recipeTransform.GetComponent<ComponentRecipeUI>().SetComponentRecipeSO(recipeSO);
        }
    }
}
