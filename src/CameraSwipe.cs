using UnityEngine;

/// <summary>
/// Перемещение камеры по карте уровней.
/// </summary>
public class CameraSwipe : MonoBehaviour
{
    /// <summary>
    /// Насколько (в мировых единицах) сдвинулся указатель с последнего нажатия.
    /// </summary>
    public static float dX;

    /// <summary>
    /// Положение камеры по x в конце карты.
    /// </summary>
    [SerializeField] private float mf_mapEnd;

    /// <summary>
    /// Начальное положение камеры по x.
    /// </summary>
    private float mf_startX;

    /// <summary>
    /// Положение указателя на экране и камеры при нажатии.
    /// </summary>
    private Vector3 mv_pressPoint;
    private float mf_pressCameraX;

    /// <summary>
    /// Запоминает начальное положение камеры.
    /// </summary>
    public void f_Init()
    {
        mf_startX = transform.position.x;
    }

    /// <summary>
    /// Сдвиг камеры вслед за указателем на карте; на других экранах камера на старте.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mv_pressPoint = Input.mousePosition;
            mf_pressCameraX = transform.position.x;
        }
        if (Input.GetMouseButton(0))
        {
            // Both points are read with the camera where it stands now, so the difference is the
            // pointer's own travel.
            Camera camera = Camera.main;
            float shift = camera.ScreenToWorldPoint(Input.mousePosition).x - camera.ScreenToWorldPoint(mv_pressPoint).x;
            dX = Mathf.Abs(shift);
            setX(Mathf.Clamp(mf_pressCameraX - shift, mf_startX, mf_mapEnd));
        }
        if (GameState.uiState != GameState.UIStates.SelectLevel)
        {
            setX(mf_startX);
        }
    }

    /// <summary>
    /// Положение камеры по x.
    /// </summary>
    private void setX(float _x)
    {
        transform.position = new Vector3(_x, transform.position.y, transform.position.z);
    }
}
