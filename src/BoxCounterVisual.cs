/*
 * Mirrors BoxCounter's stock as a stack of box models on the counter top. Each spawn event adds
 * one instance and each removal destroys the newest, so the list stays in step with the counter's
 * count.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoxCounterVisual : MonoBehaviour
{
    [SerializeField] private Transform counterTopPoint;
    [SerializeField] private Transform boxVisualPrefab;
    [SerializeField] private BoxCounter boxCounter;

    private List<GameObject> boxGameObjectList;

    private float offsetY = 0.15f;

    private void Awake(){
        boxGameObjectList = new List<GameObject>();
    }

    private void Start(){
        boxCounter.OnBoxSpawned += BoxCounter_OnBoxSpawned;
        boxCounter.OnBoxRemoved += BoxCounter_OnBoxRemoved;
    }

    private void BoxCounter_OnBoxRemoved(object sender, System.EventArgs e){
        GameObject boxGameObject = boxGameObjectList[boxGameObjectList.Count - 1];
        boxGameObjectList.Remove(boxGameObject);
        Destroy(boxGameObject);
    }

    private void BoxCounter_OnBoxSpawned(object sender, System.EventArgs e){
        Transform boxVisualTrasform = Instantiate(boxVisualPrefab, counterTopPoint);

        // Height grows with the current count: with offsetY 0.15 the boxes sit at 0, 0.15 and
        // 0.30.
        boxVisualTrasform.localPosition = new Vector3(0, offsetY * boxGameObjectList.Count, 0);

        boxGameObjectList.Add(boxVisualTrasform.gameObject);
    }
}
