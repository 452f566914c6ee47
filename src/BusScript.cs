/*
 * Runs the bus's stop sequence for a level. Start picks the mode from GameManager.levelToLoad and
 * enables the matching stop triggers: odd levels 1 to 9 pick up by helicopter and drop on the
 * ground, and even levels 2 to 10 do the reverse. Reaching a stop freezes the bus, hides the
 * controls, plays the letterbox strips and after three seconds swaps to a cutscene camera.
 * CamChanger triggers later call LetsGo or LetsGoGround to hand control back, while a "Fail"
 * trigger ends the level instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BusScript : MonoBehaviour {
  public bool fromHeli;

  public GameObject[] heliMembers, groundMembers, heliMembersDrop, groundMembersDrop;
  public GameObject heliMemFollowCam, groundMemFollowCam, heliMemFollowCamDrop, groundMemFollowCamDrop;
  public GameObject busFocusCamGround, busFocusCamHeli;
  public GameObject chopper;
  public GameObject cam2;
  public GameObject rccCam;
  public DOTweenAnimation topStrip, bottomStrip;
  public static BusScript instance;

  public GameObject groundStopperPoint, heliStopperPoint;
  public GameObject heliStopperPointDrop, groundStopperPointDrop;
  // Use this for initialization
  void Start () {
    if (instance == null) {
      // Only the first BusScript to start claims instance; a destroyed one compares equal to null
      // in Unity, so a later scene's copy can take over.
      instance = this;
    }
    // A level outside 1 to 10 matches neither branch, leaving fromHeli and all four stop points as
    // set in the scene.
    if (GameManager.instance.levelToLoad == 1 || GameManager.instance.levelToLoad == 3 || GameManager.instance.levelToLoad == 5 || GameManager.instance.levelToLoad == 7 || GameManager.instance.levelToLoad == 9) {
      fromHeli = true;
      heliStopperPoint.SetActive (true);
      groundStopperPoint.SetActive (false);

      heliStopperPointDrop.SetActive (false);
      groundStopperPointDrop.SetActive (true);
    }
    else if (GameManager.instance.levelToLoad == 2 || GameManager.instance.levelToLoad == 4 || GameManager.instance.levelToLoad == 6 || GameManager.instance.levelToLoad == 8 || GameManager.instance.levelToLoad == 10) {
      fromHeli = false;
      groundStopperPoint.SetActive (true);
      heliStopperPoint.SetActive (false);

      heliStopperPointDrop.SetActive (true);
      groundStopperPointDrop.SetActive (false);
    }
  }

  private void OnTriggerEnter (Collider obj) {
    // Pick-up: the stop is switched off so it fires only once, and the bus is made kinematic so it
    // halts in place.
    if (obj.tag == "Pick Stop") {
      obj.gameObject.SetActive (false);
      ControlManager.instance.onScreenControls.SetTrigger ("Hide Buttons");

      GetComponent<Rigidbody> ().isKinematic = true;

      // Children are switched off one by one, so they stay off even if the stop object is
      // activated again.
      for (int i = 0; i < obj.transform.childCount; i++) {
        obj.transform.GetChild (i).gameObject.SetActive (false);
      }
      if (fromHeli) {
        topStrip.DORestartById ("Show Strip");
        bottomStrip.DORestartById ("Show Strip");
        StartCoroutine (FadeScreenBlackForHeli ());
        // fromHeli is flipped here so the later drop stop runs the other mode; for example, an odd
        // level picks up by helicopter and then drops on the ground.
        fromHeli = false;
      } else {
        topStrip.DORestartById ("Show Strip");
        bottomStrip.DORestartById ("Show Strip");
        StartCoroutine (FadeScreenBlackForGround ());
        fromHeli = true;
      }
    } else if (obj.tag == "Drop Stop" && GamePlayManager.instance.gameIsStarted) {
      obj.gameObject.SetActive (false);
      ControlManager.instance.onScreenControls.SetTrigger ("Hide Buttons");
      GetComponent<Rigidbody> ().isKinematic = true;

      TimerScript.instance.isTimeStarted = false;
      if (fromHeli) {
        topStrip.DORestartById ("Show Strip");
        bottomStrip.DORestartById ("Show Strip");

        StartCoroutine (FadeScreenBlackForHeliDROP ());
      } else {
        topStrip.DORestartById ("Show Strip");
        bottomStrip.DORestartById ("Show Strip");

        StartCoroutine (FadeScreenBlackForGroundDROP ());
      }

    } else if (obj.tag == "Fail") {
      TimerScript.instance.isTimeStarted = false;
      GamePlayManager.instance.LevelFail ();
      TimerScript.instance.beepSound.Stop ();
      NavigationGamePlay.instance.SirenSound.Pause ();
      // Freezes the first RCC_CarControllerV3 found in the scene, which need not be this bus.
      FindObjectOfType<RCC_CarControllerV3> ().GetComponent<Rigidbody> ().isKinematic = true;
    }
  }

  IEnumerator FadeScreenBlackForHeliDROP () {
    yield return new WaitForSeconds (3);
    EnableMembersDrop (1);
    rccCam.SetActive (false);
  }
  IEnumerator FadeScreenBlackForGroundDROP () {
    yield return new WaitForSeconds (3);

    rccCam.SetActive (false);
    EnableMembersDrop (2);
  }

  /// <summary>
  /// The heli pick-up turns on cam2 and the chopper rather than calling EnableMembersPick.
  /// </summary>
  IEnumerator FadeScreenBlackForHeli () {
    yield return new WaitForSeconds (3);
    rccCam.SetActive (false);
    cam2.SetActive (true);
    chopper.SetActive (true);
  }
  IEnumerator FadeScreenBlackForGround () {
    yield return new WaitForSeconds (3);

    rccCam.SetActive (false);
    EnableMembersPick (2);
  }

  /// <summary>
  /// An id of 1 shows the helicopter drop group and its follow camera, and 2 shows the ground
  /// group; any other id changes nothing.
  /// </summary>
  public void EnableMembersDrop (int id) {
    if (id == 1) {

      foreach (GameObject mem in heliMembersDrop) {
        mem.SetActive (true);
      }
      heliMemFollowCamDrop.SetActive (true);
    } else if (id == 2) {

      foreach (GameObject mem in groundMembersDrop) {
        mem.SetActive (true);
      }
      groundMemFollowCamDrop.SetActive (true);
    }
  }
  public void EnableMembersPick (int id) {
    if (id == 1) {

      foreach (GameObject mem in heliMembers) {
        mem.SetActive (true);
      }
      heliMemFollowCam.SetActive (true);
    } else if (id == 2) {

      foreach (GameObject mem in groundMembers) {
        mem.SetActive (true);
      }
      groundMemFollowCam.SetActive (true);
    }
  }
  /// <summary>
  /// Called by CamChanger when a prisoner reaches the "Disable Mems" trigger. It hides the heli
  /// pick-up group, restores the driving camera and physics, restarts the timer and shows the drop
  /// instruction for five seconds.
  /// </summary>
  public void LetsGo () {
    foreach (GameObject mem in heliMembers) {
      mem.SetActive (false);
    }
    busFocusCamHeli.SetActive (false);
    rccCam.SetActive (true);
    GetComponent<Rigidbody> ().isKinematic = false;
    topStrip.DORestartById ("Hide Strip");
    topStrip.DOPlayById ("Hide Strip");
    bottomStrip.DORestartById ("Hide Strip");
    bottomStrip.DOPlayById ("Hide Strip");
    ControlManager.instance.onScreenControls.SetTrigger ("Show Buttons");
    GamePlayManager.instance.gameIsStarted = true;
    LevelDisablingScript.instance.EnableBackArrows (GameManager.instance.levelToLoad);
    TimerScript.instance.isTimeStarted = true;
    ControlManager.instance.pickDropAnimator.gameObject.SetActive (true);
    ControlManager.instance.pickDropImage.sprite = ControlManager.instance.dropSprite;
    ControlManager.instance.pickDropAnimator.SetTrigger ("Show PickDrop");
    Invoke ("DisableInstruction", 5);
  }

  /// <summary>
  /// Ground counterpart of LetsGo, hiding the ground group and the ground focus camera instead.
  /// </summary>
  public void LetsGoGround () {
    foreach (GameObject mem in groundMembers) {
      mem.SetActive (false);
    }
    busFocusCamGround.SetActive (false);
    rccCam.SetActive (true);
    GetComponent<Rigidbody> ().isKinematic = false;
    topStrip.DORestartById ("Hide Strip");
    topStrip.DOPlayById ("Hide Strip");
    bottomStrip.DORestartById ("Hide Strip");
    bottomStrip.DOPlayById ("Hide Strip");
    ControlManager.instance.onScreenControls.SetTrigger ("Show Buttons");
    GamePlayManager.instance.gameIsStarted = true;
    LevelDisablingScript.instance.EnableBackArrows (GameManager.instance.levelToLoad);
    TimerScript.instance.isTimeStarted = true;
    ControlManager.instance.pickDropAnimator.gameObject.SetActive (true);
    ControlManager.instance.pickDropImage.sprite = ControlManager.instance.dropSprite;
    ControlManager.instance.pickDropAnimator.SetTrigger ("Show PickDrop");
    Invoke ("DisableInstruction", 5);
  }

  void DisableInstruction () {
    ControlManager.instance.pickDropAnimator.gameObject.SetActive (false);
  }
}
