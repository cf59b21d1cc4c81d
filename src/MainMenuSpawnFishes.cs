/*
 * In Start, creates one instance of each fish prefab as a child of this object. Each sits at a
 * random x and at a y between -0.625 and -0.375 of WorldBorders.borders.y, facing a random side.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainMenuSpawnFishes : MonoBehaviour
{
    public GameObject[] Fishes;
    int direction;
    List<GameObject> FishesList = new List<GameObject>();

    void Start()
    {
        createFishes();
    }

    void createFishes()
    {
        for (int i = 0; i < Fishes.Length; i++)
        {
            setDirection();
            GameObject fish = Instantiate(Fishes[i], new Vector3(Random.Range(direction * WorldBorders.borders.x * 1.25f * -1, direction * WorldBorders.borders.x * 1.25f), Random.Range(-WorldBorders.borders.y * 0.625f, -WorldBorders.borders.y * 0.375f), 0.0f), Quaternion.identity) as GameObject;
            fish.transform.SetParent(gameObject.transform);
            if (direction == -1)
            {
                // MainMenuFish reads this Y flip and swims left.
                fish.transform.Rotate(new Vector3(0, 180f, 0));
            }
            fish.name = "Fish" + i;
            fish.SetActive(true);
            FishesList.Add(fish);
        }
    }

    void setDirection()
    {
        do
        {
            // Rerolls 0, so only -1 or 1 remain.
            direction = Random.Range(-1, 2);
        } while (direction == 0);
    }
}
