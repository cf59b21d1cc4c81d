/*
 * Runs the in-game pause, resume and back-to-level-select buttons. Update reacts to a mouse
 * release on each collider, checks GameState flags, and starts Click by name with the pressed
 * object. Click pulses that object's scale and then applies the state change. Leaving goes through
 * a fade naming returnSelectLevelMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public GameObject controller;

    public GameObject playButton;
    public GameObject mainMenuButton;
    public CircleCollider2D colliderPause;
    public CircleCollider2D colliderPlay;
    public CircleCollider2D colliderMenu;

     void Update()
    {
        // The menu button only works while paused (timeScale 0), and pause only works while
        // uiState is Game. isAnyButtonPressed stops a second press from starting.
        if (Input.GetMouseButtonUp(0) && colliderMenu.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) && Time.timeScale == 0 && !GameState.isAnyButtonPressed)
        {
            GameState.isAnyButtonPressed = true; 
            toMainMenu();
            C_ManagerDradetec.f_InterShow();
        }
        else if (Input.GetMouseButtonUp(0) && colliderPause.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) && GameState.uiState == GameState.UIStates.Game && !GameState.isAnyButtonPressed)
        {
            GameState.isAnyButtonPressed = true;
            pauseGame();
        }
        else if(Input.GetMouseButtonUp(0) && colliderPlay.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) && !GameState.isAnyButtonPressed)
        {
            GameState.isAnyButtonPressed = true;
            resumeGame();
        }
    }

    void toMainMenu()
    {
        object[] param = new object[] { mainMenuButton };
        // WaitForSeconds counts scaled time. timeScale must be 1 before Click starts, or its waits
        // would never finish while paused.
        Time.timeScale = 1f;
        // A coroutine started by name takes a single argument, so the button is wrapped in an
        // object array.
        StartCoroutine("Click", param);
    }

    void resumeGame()
    {
        object[] param = new object[] { playButton };
        Time.timeScale = 1f;
        
        StartCoroutine("Click", param);
    }

    void pauseGame()
    {
        object[] param = new object[] { gameObject };
        StartCoroutine("Click", param);
    }

    public void returnSelectLevelMenu(object _params)
    {       
        C_Audio.f_StopLoop();
        GameState.uiState = GameState.UIStates.SelectLevel;
        controller.GetComponent<GameState>().resetBearAndRod();
        controller.GetComponent<GameState>().loadSelectLevel();
    }

    IEnumerator Click(object[] param)
    {
        GameObject obj = (GameObject)param[0];
        Vector3 mainScale = obj.transform.localScale;
        // Shrinks relative to the current scale and restores the saved value, so buttons of any
        // size pulse back correctly.
        obj.transform.localScale = new Vector3(mainScale.x * 0.95f, mainScale.y * 0.95f, 1);
        yield return new WaitForSeconds(0.13f);
        obj.transform.localScale = mainScale;
        yield return new WaitForSeconds(0.1f);
        
        if (obj == gameObject)
        {
            C_Audio.f_SetVolumeLoop(0f);
            C_Audio.f_Play(20);
            GameState.uiState = GameState.UIStates.Pause;
            GameState.isRunningTime = false;
            GameState.isPaused = true;
            // Time is frozen only after the waits, since they need time to pass.
            Time.timeScale = 0f;
            controller.GetComponent<GameState>().setUI();

        }
        else if (obj == playButton)
        {
            C_Audio.f_Play(20);
            C_Audio.f_SetVolumeLoop(0.5f);
            GameState.uiState = GameState.UIStates.Game;
            GameState.isPaused = false;
            controller.GetComponent<GameState>().setUI();

        }
        else if(obj == mainMenuButton)
        {   
            C_Audio.f_StopLoop();
            C_Audio.f_SetVolumeLoop(0.5f);
            C_Audio.f_Play(20);
            GameState.isPaused = false;
            
            C_Fader.f_Start (gameObject, "returnSelectLevelMenu", 1);
        }
    }
}
