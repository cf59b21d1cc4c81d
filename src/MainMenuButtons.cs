/*
 * Drives the main menu's sound toggle, rate, dradetec and quit buttons. Update hit-tests a mouse
 * press against each collider and starts Click with the matching graphic and ButtonType. Click
 * shrinks the graphic and only acts after that, so each action lands about 0.13 seconds after the
 * press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuButtons : MonoBehaviour
{
    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject rateGame;
    public GameObject dradetec;
    public GameObject butQuit;

    public Collider2D colliderOn;
    public Collider2D colliderOff;
    public Collider2D colliderRate;
    public Collider2D colliderDradetec;
    public Collider2D colliderQuit;

    public GameObject controller;

    public AudioListener listener;

    enum ButtonType
    {
        soundOn,
        soundOff,
        dradetec,
        rate,
        quit
    };

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // This is an else-if chain. If colliders overlap, only the first match in this order
            // fires.
            if (colliderOn.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)))
            {
                StartCoroutine(Click(soundOn, ButtonType.soundOn));
            }
            else if (colliderOff.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)))
            {
                StartCoroutine(Click(soundOff, ButtonType.soundOff));
            }
            else if (colliderRate.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)))
            {
                StartCoroutine(Click(rateGame, ButtonType.rate));
            }
            else if (colliderDradetec.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)))
            {
                StartCoroutine(Click(dradetec, ButtonType.dradetec));
            }
            else if (colliderQuit.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)))
            {
                StartCoroutine(Click(butQuit, ButtonType.quit));
            }
        }
    }

    IEnumerator Click(GameObject _obj, ButtonType _butType)
    {
        _obj.transform.localScale = new Vector3(0.95f, 0.95f, 1);
        yield return new WaitForSeconds(0.13f);
        // It restores to Vector3.one, not to a saved scale, so the button graphics are expected to
        // rest at unit scale.
        _obj.transform.localScale = Vector3.one;

        // soundOn is the graphic shown while sound plays. Pressing it sets the global
        // AudioListener volume to 0 and shows soundOff. Pressing soundOff sets the volume back to
        // 1 and shows soundOn again, so the two graphics take turns.
        if (_butType == ButtonType.soundOn)
        {
            AudioListener.volume = 0f;
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }
        else if (_butType == ButtonType.soundOff)
        {
            AudioListener.volume = 1f;
            soundOff.SetActive(false);
            soundOn.SetActive(true);
        }
        else if(_butType == ButtonType.rate)
        {
            C_ManagerDradetec.f_GoTo_Google();
        }
        else if(_butType == ButtonType.dradetec)
        {
            C_ManagerDradetec.f_GoTo_DradetecSite();
        }
        else if (_butType == ButtonType.quit)
        {
            C_ManagerDradetec.f_QuitExitTry ();
        }
    }

}
