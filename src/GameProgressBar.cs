using UnityEngine;

/// <summary>
/// Клас управления шкалой заполнения уровня уровня.
/// </summary>
public class GameProgressBar : MonoBehaviour {

    /// <summary>
    /// Прогресс-bar.
    /// </summary>
    [SerializeField] private Transform mhTransform;

    /// <summary>
    /// Положение нода bar'а.
    /// </summary>
    [SerializeField] private Transform nodeTransform;

    /// <summary>
    /// Край значения bar'а.
    /// </summary>
    [SerializeField] private Transform valueEdgeTransform;

    private void Update()
    {
        if (GameState.uiState == GameState.UIStates.Game && !GameState.isCounterUpdated)
        {
            updateProgress();
        }
    }

    private void updateProgress()
    {
        GameState.isCounterUpdated = true;
        // The count is cast to float so the fill is a fraction. With 3 of 8 fish it is 0.375, not
        // 0.
        float newValue = (float)GameState.fishesCurrent / GameState.fishesMax;
        // 66.5 is the bar's full-length scale, so the example above gives a scale of about 24.9.
        mhTransform.localScale = new Vector3(newValue * 66.5f, 1f, 1);
        valueEdgeTransform.position = nodeTransform.position;

        // Win is checked only when the bar redraws, which happens once per caught fish. The
        // counter is reset here so that a later redraw can't trigger the win again.
        if (GameState.fishesCurrent == GameState.fishesMax)
        {
            GameState.fishesCurrent = 0;
            GameState.uiState = GameState.UIStates.Win;
            Bear.bearState = Bear.bearStates.Happy;
        }
    }
}
