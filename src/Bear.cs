using System.Collections;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Медведь на уровне.
/// </summary>
public class Bear : MonoBehaviour
{
    /// <summary>
    /// Перечисление состояний медведя.
    /// </summary>
    public enum bearStates
    {
        Waiting, SmallFishPull, Catch, Happy
    }

    /// <summary>
    /// Состояние медведя.
    /// </summary>
    public static bearStates bearState;

    /// <summary>
    /// Анимация активного медведя.
    /// </summary>
    public static SkeletonAnimation bearAnimation;

    /// <summary>
    /// Анимация этого медведя.
    /// </summary>
    public SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// Состояние, анимация которого уже запущена.
    /// </summary>
    private bearStates mc_shownState;

    private void OnEnable()
    {
        bearAnimation = skeletonAnimation;
        mc_shownState = bearState;
        skeletonAnimation.state.SetAnimation(0, "idle", true);
    }

    /// <summary>
    /// Запуск анимации нового состояния.
    /// </summary>
    private void Update()
    {
        if (bearState == mc_shownState)
        {
            return;
        }
        mc_shownState = bearState;
        switch (bearState)
        {
            case bearStates.Waiting:
                skeletonAnimation.state.SetAnimation(0, "idle", true);
                break;
            case bearStates.SmallFishPull:
                skeletonAnimation.state.SetAnimation(0, "pull_" + fishSize(FRod.fishType), true);
                break;
            case bearStates.Catch:
                StartCoroutine(catchFish());
                break;
            case bearStates.Happy:
                StartCoroutine(win());
                break;
        }
    }

    /// <summary>
    /// Размер рыбы по её типу.
    /// </summary>
    private static string fishSize(int _fishType)
    {
        if (_fishType <= 4)
        {
            return "small";
        }
        if (_fishType <= 8)
        {
            return "medium";
        }
        return _fishType <= 12 ? "big" : "huge";
    }

    /// <summary>
    /// Корутина броска рыбы в ведро.
    /// </summary>
    private IEnumerator catchFish()
    {
        yield return new WaitForSpineAnimationComplete(skeletonAnimation.state.SetAnimation(0, "catch", false));
        // The last fish may have won the level meanwhile; its win goes on.
        if (bearState == bearStates.Catch)
        {
            GameState.gameState.resetBearAndRod();
        }
    }

    /// <summary>
    /// Корутина победы: анимация, сохранение, экран выигрыша.
    /// </summary>
    private IEnumerator win()
    {
        yield return new WaitForSpineAnimationComplete(skeletonAnimation.state.SetAnimation(0, "win", false));
        if (GameState.currentLevel == GameState.maxLevel)
        {
            GameState.gameState.saveLevelNumber(GameState.currentLevel, GameState.maxLevel + 1);
        }
        GameState.gameState.setUI();
    }
}
