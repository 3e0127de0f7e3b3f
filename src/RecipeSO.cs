/*
 * One order: the made parts it needs and the text shown for it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecipeSO : ScriptableObject
{
    public List<RocketLabSO> rocketLabObjectSOList;
    public string description;
}
