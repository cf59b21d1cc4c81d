using UnityEngine;

/// <summary>
/// Звёзды пройденных уровней на карте.
/// </summary>
public class SelectLevelStars : MonoBehaviour
{
    /// <summary>
    /// Нужно ли перерисовать звёзды.
    /// </summary>
    public static bool isLevelUpdated;

    /// <summary>
    /// Звёзды уровней, начиная с первого.
    /// </summary>
    public GameObject[] stars;

    private void Update()
    {
        if (isLevelUpdated)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetActive(i + 1 < GameState.maxLevel);
            }
            isLevelUpdated = false;
        }
    }
}
