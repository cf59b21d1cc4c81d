using System.Collections;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Медведь на карте уровней.
/// </summary>
public class SelectLevelBear : MonoBehaviour
{
    /// <summary>
    /// Перейти на следующий уровень сразу.
    /// </summary>
    public static bool updateBear;

    /// <summary>
    /// Идёт ли медведь к следующему уровню.
    /// </summary>
    public static bool isMoving;

    /// <summary>
    /// Запрет возврата в меню, пока загружается уровень.
    /// </summary>
    public static bool isBlockedReturn;

    /// <summary>
    /// Объект состояния игры.
    /// </summary>
    public GameObject controller;

    /// <summary>
    /// Точки уровней, начиная с первого.
    /// </summary>
    public Transform[] levelPoints;

    public SkeletonAnimation skeletonAnimation;
    public Collider2D collider;

    /// <summary>
    /// Скорость ходьбы, ед./с.
    /// </summary>
    public float walkSpeed = 2f;

    /// <summary>
    /// Медведь встаёт на точку текущего уровня и, если надо, переходит на следующую.
    /// </summary>
    private void OnEnable()
    {
        transform.position = levelPoints[GameState.currentLevel - 1].position;
        skeletonAnimation.state.SetAnimation(0, "idle", true);
        bool canGo = GameState.currentLevel < GameState.maxLevel && GameState.currentLevel < levelPoints.Length;
        if (isMoving && canGo)
        {
            StartCoroutine(walk());
            return;
        }
        if (updateBear && canGo)
        {
            nextLevel();
        }
        updateBear = false;
        isMoving = false;
    }

    /// <summary>
    /// Нажатие на медведя запускает его уровень.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonUp(0) && collider.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) && CameraSwipe.dX < 0.1f && !isMoving && !GameState.isAnyButtonPressed)
        {
            GameState.isAnyButtonPressed = true;
            isBlockedReturn = true;
            C_Audio.f_Play(20);
            C_Fader.f_Start(gameObject, "onNextScene", 1);
        }
    }

    /// <summary>
    /// Шторка вызывает по имени после затемнения.
    /// </summary>
    public void onNextScene(object _params)
    {
        controller.GetComponent<GameState>().loadLevel();
        isBlockedReturn = false;
    }

    /// <summary>
    /// Корутина ходьбы к следующему уровню.
    /// </summary>
    private IEnumerator walk()
    {
        skeletonAnimation.state.SetAnimation(0, "walk", true);
        Vector3 target = levelPoints[GameState.currentLevel].position;
        Vector3 start = transform.position;
        float time = 0, walkTime = Mathf.Sqrt((target.x - start.x) * (target.x - start.x) + (target.y - start.y) * (target.y - start.y)) / walkSpeed;
        while (time < walkTime)
        {
            time += Time.deltaTime;
            transform.position = Vector3.Lerp(start, target, time / walkTime);
            yield return null;
        }
        skeletonAnimation.state.SetAnimation(0, "idle", true);
        nextLevel();
        updateBear = false;
        isMoving = false;
    }

    /// <summary>
    /// Переход на следующий уровень: точка, сохранение, звёзды.
    /// </summary>
    private void nextLevel()
    {
        GameState.currentLevel++;
        transform.position = levelPoints[GameState.currentLevel - 1].position;
        controller.GetComponent<GameState>().saveLevelNumber(GameState.currentLevel, GameState.maxLevel);
        SelectLevelStars.isLevelUpdated = true;
    }
}
