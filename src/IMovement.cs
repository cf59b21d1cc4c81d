using UnityEngine;

/// <summary>
/// Интерфейс перемещения рыб.
/// </summary>
public interface IMovement
{
    /// <summary>
    /// Установка начальных значений параметров перемещения.
    /// </summary>
    void setVar(float HorizontalMinRange, float HorizontalMaxRange, float VerticalMinRange, float VerticalMaxRange);

    /// <summary>
    /// Обработка перемещения.
    /// </summary>
    void move();

    /// <summary>
    /// Смена направления по горизонтали по таймеру.
    /// </summary>
    void changeHorizontalDir(bool toChangeHorizontal);

    /// <summary>
    /// Смена направления по вертикали по таймеру.
    /// </summary>
    void changeVerticalDir(bool toChangeVertical);

    /// <summary>
    /// Проверка границ перемещения по горизонтали.
    /// </summary>
    void checkBordersHorizontal(float min, float max);

    /// <summary>
    /// Проверка границ перемещения по вертикали.
    /// </summary>
    void checkBordersVertical(float min, float max);

    /// <summary>
    /// Выбор направления по горизонтали.
    /// </summary>
    void setHorizontalRandDir(ref Vector2 direction);

    /// <summary>
    /// Выбор направления по вертикали.
    /// </summary>
    void setVerticalRandDir(ref Vector2 direction);

    /// <summary>
    /// Перемещение.
    /// </summary>
    void translation(Vector2 directionHorizontal, Vector2 directionVertical, float speedHorizontal, float speedVertical);
}
