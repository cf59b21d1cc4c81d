using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Интерактивные объекты.
/// </summary>
public class InteractableObjects: MonoBehaviour {

    /// <summary>
	/// SkeletonAnimation нажатого объекта.
	/// </summary>
	public SkeletonAnimation animation;

	/// <summary>
    /// Коллайдер SkeletonAnimation нажатого объекта.
    /// </summary>
	public Collider2D collider;

    /// <summary>
    /// Трек SkeletonAnimation нажатого объекта.
    /// </summary> 
    private Spine.TrackEntry trackEntry;

    /// <summary>
    /// Перечисление названий типов объекта.
    /// </summary>
    public enum ObjectType
    {
        Crab, Shell, TurtlePalms, WindPalms, Ship, Monument, Volcano, Star
    }

    /// <summary>
    /// Тип объекта.
    /// </summary>
    public ObjectType objType;

    /// <summary>
    /// Триггер анимации объекта.
    /// </summary>
    private bool isTapped;

    /// <summary>
    /// Список, который содержит количество объектов, обрабатывающих звук слоя второй музыки.
    /// </summary>
    public static List<int> sounds = new List<int>();

    /// <summary>
    /// Метод обработки отключения объекта на экране. Обнуляет значение isTapped, сбрасывает перса на "ключевой кадр" и запускает анимацию.
    /// </summary>
    private void OnDisable()
    {
        // Any tap animation cut short by disabling is reset, so the object starts clean and can be
        // tapped again.
        isTapped = false;
        animation.skeleton.SetToSetupPose();
        if (objType == ObjectType.Crab)
        {
            animation.state.SetAnimation(0, "walk", true);
        }
        else
        {
            animation.state.SetAnimation(0, "idle", true);
        }
    }

    /// <summary>
    /// Получение коллайдера объекта.
    /// </summary>
    void Start()
    {
        collider = gameObject.GetComponent<Collider2D>();
    }

    /// <summary>
    /// Метод, который отвечает за анимацию по нажатию на объект (по GetMouseButtonUp, чтобы не было пересечения с перетаскиванием экрана по 2Д миру).
    /// </summary>
    void Update()
    {
        // Button-up and a small camera drag are required, so a swipe across the world doesn't
        // count as a tap.
        if (Input.GetMouseButtonUp(0) && collider.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) && !isTapped && CameraSwipe.dX < 0.1f && !GameState.isAnyButtonPressed)
        {
            isTapped = true;
            StartCoroutine("tapped");
        }
    }

    /// <summary>
    /// Корутина проигрывания анимации.
    /// </summary>
    private IEnumerator tapped()
    {
        if (GameState.uiState == GameState.UIStates.SelectLevel)
        {            
            // Music is lowered only on the first overlapping tap. Each active tap adds an entry
            // and removes it when done, and music returns to full volume when the list is empty
            // again.
            if (sounds.Count == 0)
            {
                C_Audio.f_Music1Volume(0.5f, true, false);
            }
            if (objType != ObjectType.Crab)
            {
                trackEntry = animation.state.SetAnimation(0, "tap", false);
                sounds.Add(1);                
                if (objType == ObjectType.Monument)
                {
                    C_Audio.f_Play(22);
                }
                else if (objType == ObjectType.Ship)
                {
                    C_Audio.f_Play(23);
                }
                else if (objType == ObjectType.TurtlePalms)
                {
                    C_Audio.f_Play(24);
                }
                else if (objType == ObjectType.WindPalms)
                {
                    C_Audio.f_Play(25);
                }
                else if (objType == ObjectType.Volcano)
                {
                    C_Audio.f_Play(26);
                }
                yield return new WaitForSpineAnimationComplete(trackEntry);
                isTapped = false;
                trackEntry = animation.state.SetAnimation(0, "idle", true);
                sounds.Remove(1);
                if (sounds.Count == 0)
                {
                    C_Audio.f_Music1Volume(1, true, true);
                }
                yield return null;
            }
            else
            {
                trackEntry = animation.state.SetAnimation(0, "cut", false);
                sounds.Add(1);
                C_Audio.f_Play(27);
                yield return new WaitForSpineAnimationComplete(trackEntry);
                isTapped = false;
                trackEntry = animation.state.SetAnimation(0, "walk", true);
                sounds.Remove(1);
                if (sounds.Count == 0)
                {
                    C_Audio.f_Music1Volume(1, true, true);
                }
                yield return null;
            }
        }        
        else if (GameState.uiState == GameState.UIStates.Game)
        {
            trackEntry = animation.state.SetAnimation(0, "tap", false);
            C_Audio.f_Play(16);
            yield return new WaitForSpineAnimationComplete(trackEntry);
            isTapped = false;
            trackEntry = animation.state.SetAnimation(0, "idle", true);
            yield return null;
        }        
    }
}
