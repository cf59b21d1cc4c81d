/*
 * In Start, creates one instance of each secondary prefab as a child of this object. Each gets a
 * random x within 1.375 times WorldBorders.borders.x either side and the same y band as the main
 * fishes. There is no facing flip or renaming.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainMenuSpawnSecondaryFishes : MonoBehaviour
{
    public GameObject[] Secondary;
    int direction;
    List<GameObject> SecondaryList = new List<GameObject>();

    void Start()
    {
        createSecondary();
    }
    void createSecondary()
    {
        for (int i = 0; i < Secondary.Length; i++)
        {
            GameObject fish = Instantiate(Secondary[i], new Vector3(Random.Range(-WorldBorders.borders.x * 1.375f, WorldBorders.borders.x * 1.375f), Random.Range(-WorldBorders.borders.y * 0.625f, -WorldBorders.borders.y * 0.375f), 0.0f), Quaternion.identity) as GameObject;
            fish.transform.SetParent(gameObject.transform);
            SecondaryList.Add(fish);
        }
    }
}
