/*
 * Fills a recipe card with the recipe's name and description and one cloned image per object in
 * its list, using an inactive child as the template for each icon.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ComponentRecipeUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI name;
    [SerializeField] private TextMeshProUGUI guide;
    [SerializeField] private Transform objectSpritesContainer;
    [SerializeField] private Transform objectSprite;
    [SerializeField] private TextMeshProUGUI completedCount;

    private void Awake() 
    {
        // The template stays inactive so it never shows as an extra icon, and each clone is
        // activated on its own.
        objectSprite.gameObject.SetActive(false);
    }

    public void SetComponentRecipeSO(RecipeSO componentRecipeSO)
    {
        name.text = componentRecipeSO.name;
        guide.text = componentRecipeSO.description;

        foreach (Transform child in objectSpritesContainer)
        {
            // Skipping the template keeps it available for cloning on later calls, and Destroy is
            // deferred to the end of the frame, so the loop is not disturbed.
            if (child == objectSprite) continue;

            Destroy(child.gameObject);
        }

        foreach (RocketLabSO rocketLabObjectSO in componentRecipeSO.rocketLabObjectSOList)
        {
            Transform objectSpriteTransform = Instantiate(objectSprite, objectSpritesContainer);

            objectSpriteTransform.GetComponent<Image>().sprite = rocketLabObjectSO.sprite;

            objectSpriteTransform.gameObject.SetActive(true);
        }
    }
}
