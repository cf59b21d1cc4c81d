using UnityEngine;

/// <summary>
/// Пулл рыб уровня: держит на экране несколько плывущих рыб.
/// </summary>
public class FishesPool : MonoBehaviour
{
    /// <summary>
    /// Сколько рыб плывёт одновременно.
    /// </summary>
    public int maxActiveFishes = 3;

    /// <summary>
    /// Включает случайную неактивную непойманную рыбу, пока их меньше нужного.
    /// </summary>
    private void Update()
    {
        if (GameState.uiState != GameState.UIStates.Game || GameState.activeFishes >= maxActiveFishes)
        {
            return;
        }
        var free = new System.Collections.Generic.List<Fish>();
        foreach (Fish fish in GetComponentsInChildren<Fish>(true))
        {
            // A caught fish has its collider turned off.
            if (!fish.gameObject.activeSelf && fish.GetComponent<Collider2D>().enabled)
            {
                free.Add(fish);
            }
        }
        if (free.Count > 0)
        {
            free[Random.Range(0, free.Count)].gameObject.SetActive(true);
            GameState.activeFishes++;
        }
    }
}
