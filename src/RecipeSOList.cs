/*
 * The pool of orders the game draws from, kept as a single list.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecipeSOList : ScriptableObject
{
    public List<RecipeSO> recipes;
}
