using UnityEngine;

/// <summary>
/// Границы игрового мира.
/// </summary>
public class WorldBorders : MonoBehaviour
{
    /// <summary>
    /// Мировая точка правого верхнего угла экрана: половина ширины и высоты вида.
    /// </summary>
    public static Vector2 borders;

    /// <summary>
    /// Расчёт границ по камере в начале координат.
    /// </summary>
    public void f_Init()
    {
        borders = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
    }
}
