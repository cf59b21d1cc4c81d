using Spine.Unity;
using UnityEngine;

/// <summary>
/// Удочка медведя на уровне.
/// </summary>
public class FRod : MonoBehaviour
{
    /// <summary>
    /// Перечисление состояний удочки.
    /// </summary>
    public enum FRodStates
    {
        Waiting, HookDown, HookUp
    }

    /// <summary>
    /// Состояние удочки.
    /// </summary>
    public static FRodStates rodState;

    /// <summary>
    /// Есть ли крючок (краб его срезает).
    /// </summary>
    public static bool isHook = true;

    /// <summary>
    /// Тип рыбы на крючке.
    /// </summary>
    public static int fishType;

    /// <summary>
    /// Угол заброса от вертикали вниз, в градусах.
    /// </summary>
    public static float angle;

    /// <summary>
    /// Есть ли рыба на крючке.
    /// </summary>
    public static bool hasFish;

    /// <summary>
    /// Положение крючка.
    /// </summary>
    public static Vector2 hookPosition;

    /// <summary>
    /// Положение кости броска медведя.
    /// </summary>
    public static Vector2 throwBonePosition;

    /// <summary>
    /// Положение звезды интерфейса.
    /// </summary>
    public static Vector3 uiStarPosition;

    /// <summary>
    /// Анимация медведя.
    /// </summary>
    public SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// Скорость заброса и скорость подъёма лески, ед./с.
    /// </summary>
    public float castSpeed = 12f;
    public float reelSpeed = 4f;

    /// <summary>
    /// Длина заброса.
    /// </summary>
    private float mf_castLength;

    private void Update()
    {
        GameObject rope = GameState.gameState.gameRope;
        GameObject hook = GameState.gameState.gameHook;
        hookPosition = hook.transform.position;
        throwBonePosition = new Vector2(skeletonAnimation.skeleton.FindBone("throw").WorldX * transform.localScale.x + transform.position.x,
                                        skeletonAnimation.skeleton.FindBone("throw").WorldY * transform.localScale.y + transform.position.y);
        uiStarPosition = GameState.gameState.uiStar.transform.position;
        if (!isHook && hook.activeSelf)
        {
            hook.SetActive(false);
            rodState = FRodStates.HookUp;
        }
        else if (isHook && !hook.activeSelf)
        {
            hook.SetActive(true);
        }

        float length = rope.transform.localScale.y;
        switch (rodState)
        {
            case FRodStates.Waiting:
                if (Input.GetMouseButtonDown(0) && GameState.uiState == GameState.UIStates.Game && !GameState.isPaused && !GameState.isAnyButtonPressed)
                {
                    cast(Camera.main.ScreenToWorldPoint(Input.mousePosition), rope, hook);
                }
                break;
            case FRodStates.HookDown:
                setLength(rope, Mathf.Min(length + castSpeed * Time.deltaTime, mf_castLength));
                if (rope.transform.localScale.y >= mf_castLength)
                {
                    rodState = FRodStates.HookUp;
                }
                break;
            case FRodStates.HookUp:
                setLength(rope, Mathf.Max(length - reelSpeed * Time.deltaTime, 0));
                if (rope.transform.localScale.y <= 0 && Bear.bearState != Bear.bearStates.Catch && Bear.bearState != Bear.bearStates.Happy)
                {
                    C_Audio.f_StopLoop();
                    if (hasFish)
                    {
                        Bear.bearState = Bear.bearStates.Catch;
                    }
                    else
                    {
                        GameState.gameState.resetBearAndRod();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Заброс в точку нажатия ниже точки крепления лески.
    /// </summary>
    private void cast(Vector2 _point, GameObject _rope, GameObject _hook)
    {
        Vector2 line = _point - Rope.anchor;
        if (line.y >= 0)
        {
            return;
        }
        // Hanging straight down is angle 0; turning by the angle about z takes (0, -1) onto the line.
        angle = Mathf.Atan2(line.x, -line.y) * Mathf.Rad2Deg;
        _rope.transform.Rotate(0f, 0f, angle);
        _hook.transform.Rotate(0f, 0f, angle);
        mf_castLength = Mathf.Sqrt(line.x * line.x + line.y * line.y);
        rodState = FRodStates.HookDown;
    }

    /// <summary>
    /// Длина лески - её масштаб по y.
    /// </summary>
    private void setLength(GameObject _rope, float _length)
    {
        _rope.transform.localScale = new Vector3(1f, _length, 1f);
    }
}
