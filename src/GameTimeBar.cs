using UnityEngine;

/// <summary>
/// Шкала времени уровня.
/// </summary>
public class GameTimeBar : MonoBehaviour
{
    /// <summary>
    /// Полоса времени.
    /// </summary>
    [SerializeField] private Transform mhTransform;

    /// <summary>
    /// Полная длина полосы (масштаб по x).
    /// </summary>
    private float mf_fullScale;

    private void Start()
    {
        mf_fullScale = mhTransform.localScale.x;
    }

    /// <summary>
    /// Ход времени, пока идёт уровень; по истечении - проигрыш.
    /// </summary>
    private void Update()
    {
        GameState.isRunningTime = GameState.uiState == GameState.UIStates.Game && !GameState.isPaused;
        if (!GameState.isRunningTime)
        {
            return;
        }
        GameState.gameTime += Time.deltaTime;
        mhTransform.localScale = new Vector3(Mathf.Max(1 - GameState.gameTime / GameState.maxGameTime, 0) * mf_fullScale, 1f, 1f);
        if (GameState.gameTime >= GameState.maxGameTime)
        {
            GameState.uiState = GameState.UIStates.Lose;
            GameState.gameState.setUI();
        }
    }
}
