/*
 * Lets the player pick a bear on the main menu by clicking it. Update starts selectBear, which
 * records the choice in GameState by tag, plays the tap animation to its end and starts a fade
 * naming onNextScene, which loads level selection.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Spine;

public class MainMenuBears : MonoBehaviour
{   
    public GameObject controller;
    public CircleCollider2D collider;
    public SkeletonAnimation skeletonAnimation;
    Spine.TrackEntry trackEntry;
    /// <summary>
    /// Static, so all bears share it. While one bear's selection runs, clicks on the others are
    /// ignored.
    /// </summary>
    public static bool isSelected;

    void Update()
    {        
        if (Input.GetMouseButtonDown(0) && collider.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) && !isSelected && !GameState.isAnyButtonPressed)
        {
            GameState.isAnyButtonPressed = true;
            isSelected = true;
            StartCoroutine("selectBear");
        }
    }
    IEnumerator selectBear()
    {
        C_Audio.f_Music1Volume(0.5f, true, false);
        yield return new WaitForSeconds(0.2f);

        // An object tagged neither BBear nor LBear leaves playerState unchanged but still animates
        // and fades.
        if (gameObject.tag == "BBear")
        {
            GameState.playerState = GameState.PlayerStates.BBear;
            C_Audio.f_Play(11);
        }
        else if (gameObject.tag == "LBear")
        {
            GameState.playerState = GameState.PlayerStates.LBear;
            C_Audio.f_Play(12);
        }

        SelectLevelStars.isLevelUpdated = true;
        trackEntry = skeletonAnimation.state.SetAnimation(0, "tap", false);
        yield return new WaitForSpineAnimationComplete(trackEntry);  // wait for animation to complete before continue
        trackEntry = skeletonAnimation.state.SetAnimation(0, "idle", true);
        C_Fader.f_Start(gameObject, "onNextScene", 1);
        isSelected = false;
        yield return null;
    }   
    
    public void onNextScene(object _params)
    {
        controller.GetComponent<GameState> ().loadSelectLevel ();
    }
}
