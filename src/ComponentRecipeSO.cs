/*
 * One conversion a counter can do: the part it takes in, the part it gives out, and an integer
 * count.
 */
using UnityEngine;

public class ComponentRecipeSO : ScriptableObject
{
    public RocketLabSO inputObject;
    public RocketLabSO outputObject;
    public int completeComponentValue;
}
