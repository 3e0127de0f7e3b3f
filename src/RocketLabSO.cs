/*
 * One kind of part: the prefab its copies are made from and the sprite used as its icon.
 */
using UnityEngine;

public class RocketLabSO : ScriptableObject
{
    public Transform prefab;
    public Sprite sprite;
}
