/*
 * Sends the player from level selection back to the main menu. A click is ignored while the
 * select-level bear moves or return is blocked. Otherwise it pulses the button, clears the pause
 * and starts a fade naming onNextScene, which loads the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReturnButton : MonoBehaviour
{
    public GameObject controller;
    public GameObject returnButton;
    public CircleCollider2D colliderReturn;

    void Update()
    {
        if(Input.GetMouseButtonDown(0) && colliderReturn.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) && !SelectLevelBear.isMoving && !SelectLevelBear.isBlockedReturn && !GameState.isAnyButtonPressed)
        {
            GameState.isAnyButtonPressed = true;
            toMainMenu();
        }
    }

    void toMainMenu()
    {
        object[] param = new object[] { returnButton };
        StartCoroutine("Click", param);
        C_Audio.f_Play(20);
        GameState.isPaused = false;
        // Restoring timeScale lets the click's scaled 0.13-second wait finish if time was frozen.
        Time.timeScale = 1f;
        C_Fader.f_Start (gameObject, "onNextScene", 1);
    }

    // from fader
    public void onNextScene(object _params)
    {
        controller.GetComponent<GameState>().loadMainMenu();
    }

    IEnumerator Click(object[] param)
    {
        GameObject obj = (GameObject)param[0];
        obj.transform.localScale = new Vector3(0.95f, 0.95f, 1);
        yield return new WaitForSeconds(0.13f);
        obj.transform.localScale = Vector3.one;
    }
}
