/*
 * Handles the three buttons of the level-end screen. Update tests a left-button press against the
 * menu, replay and next-level colliders in that order. It acts only on the first hit, shows an
 * interstitial through C_ManagerDradetec and sets GameState.isAnyButtonPressed, which blocks later
 * presses until GameState's load methods or setUI clear it. Click animates the button, then gives
 * C_Fader the name of onNextScene or replayScene. Those methods stop the looping audio, reset bear
 * and rod, and load the next screen through GameState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Класс управления и анимации кнопок выигрыша и проигрыша.
/// </summary>
public class GameResult : MonoBehaviour
{ 
	/// <summary>
	/// Объект управляющий шторкой.
	/// </summary>
	public GameObject controller;

	/// <summary>
	/// Кнопка следующего уровня.
	/// </summary>
	public GameObject nextLevelButton;

	/// <summary>
	/// Кнопка повторного уровня.
	/// </summary>
	public GameObject replayButton;

	/// <summary>
	/// Кнопка возврата в меню.
	/// </summary>
	public GameObject mainMenuButton;

	/// <summary>
	/// Коллайдер следующего уровня.
	/// </summary>
	public CircleCollider2D colliderNextLevel;

	/// <summary>
	/// Коллайдер повторного уровня.
	/// </summary>
	public CircleCollider2D colliderReplay;

	/// <summary>
	/// Коллайдер возврата в меню.
	/// </summary>
	public CircleCollider2D colliderMenu;

	/// <summary>
	/// Обработка нажатия кнопок.
	/// </summary>
	private void Update()
	{
		// The mouse position is turned into world space with Camera.main, and the else-if chain
		// lets only the first matching collider act.
		if (Input.GetMouseButtonDown(0) && colliderMenu.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) && !GameState.isAnyButtonPressed)
		{
			C_ManagerDradetec.f_InterShow();
			GameState.isAnyButtonPressed = true;
			toMainMenu();
		}
		else if (Input.GetMouseButtonDown(0) && colliderReplay.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) && !GameState.isAnyButtonPressed)
		{
			C_ManagerDradetec.f_InterShow();
			GameState.isAnyButtonPressed = true;
			replay();
		}
		else if (Input.GetMouseButtonDown(0) && colliderNextLevel.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) && !GameState.isAnyButtonPressed)
		{
			C_ManagerDradetec.f_InterShow();
			GameState.isAnyButtonPressed = true;
			goNextLevel();
		}
	}

	///Методы корутины обработки нажатия кнопок.
	private void toMainMenu()
	{
		object[] param = { mainMenuButton };
		// The string overload of StartCoroutine takes one argument, so the button travels as the
		// only element of an array that Click casts back.
		StartCoroutine("Click", param);
	}

	private void replay()
	{
		object[] param = { replayButton };
		StartCoroutine("Click", param);
	}

	private void goNextLevel()
	{
		object[] param = { nextLevelButton };
		StartCoroutine("Click", param);
	}

	/// <summary>
	/// Методы перехода после затемнения шторки.
	/// </summary>
	public void onNextScene(object _params)
    {
		C_Audio.f_StopLoop();
		controller.GetComponent<GameState>().resetBearAndRod();
		controller.GetComponent<GameState>().loadSelectLevel();
	}

	public void replayScene(object _params)
    {
		C_Audio.f_StopLoop();
		controller.GetComponent<GameState>().resetBearAndRod();
		controller.GetComponent<GameState>().loadLevel();
	}

	public void returnMainMenu(object _params)
    {
		C_Audio.f_StopLoop();
		controller.GetComponent<GameState>().resetBearAndRod();
		controller.GetComponent<GameState>().loadMainMenu();
	}

	/// <summary>
	/// Корутина нажатия кнопки.
	/// </summary>
	private IEnumerator Click(object[] param)
    {
		GameObject obj = (GameObject)param[0];
		obj.transform.localScale = new Vector3(0.95f, 0.95f, 1f);
		// WaitForSeconds uses scaled time, so these waits, 0.23 s in all, pass only while
		// Time.timeScale is above zero.
		yield return new WaitForSeconds(0.13f);
		obj.transform.localScale = new Vector3(1, 1, 1);
		yield return new WaitForSeconds(0.1f);

		if (obj == mainMenuButton)
        {
			C_Audio.f_Play(20);
			C_Audio.f_Music2Volume(1);
			Time.timeScale = 1;
			GameState.uiState = GameState.UIStates.SelectLevel;
			// When the played level is the furthest reached, the select-screen bear is flagged;
			// the next-level branch sets SelectLevelBear.isMoving instead. Both branches give the
			// fader onNextScene, which loads level selection.
			if (GameState.maxLevel == GameState.currentLevel)
            {
				SelectLevelBear.updateBear = true;
			}
			C_Fader.f_Start(gameObject, "onNextScene", 1);
		}
		else if (obj == nextLevelButton)
        {
			C_Audio.f_Music2Volume(0.25f);
			C_Audio.f_Play(20);
			if (GameState.maxLevel == GameState.currentLevel)
            {
				SelectLevelBear.isMoving = true;
			}
			GameState.uiState = GameState.UIStates.SelectLevel;
			C_Fader.f_Start(gameObject, "onNextScene", 1);
		}
		else if (obj == replayButton)
        {
			C_Audio.f_Music2Volume(0.25f);
			C_Audio.f_Play(20);
			C_Fader.f_Start(gameObject, "replayScene", 1);
		}
	}
}
