/*
 * Sits on several trigger objects, and each one acts according to its own GameObject name when an
 * object whose name contains "Prisoner" enters. The pick-up chain moves from member focus to face
 * camera to bus focus, then calls BusScript.LetsGo or LetsGoGround. The drop chain moves from
 * follow camera to face camera to a final camera, then completes the level after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamChanger : MonoBehaviour {

  public GameObject heliMemFocusCam, busFocusCam, faceCam, groundMemFollowCam, faceCamGround, busFocusCamGround, faceCamHeliDrop, faceCamGroundDrop;
  public GameObject camHeliPrisonerFollowDrop, camGroundPrisonerFollowDrop, cam3;
  public Animator chopperTakeOffAnimator;
  public GameObject policeFaceCamHeli, policeCamGround, prisonerFaceCamHeli, prisonerFaceCamGround;
  public static CamChanger instance;
  void Awake () {
    if (instance == null) {
      instance = this;
    }
  }
  // Use this for initialization
  void Start () {

  }

  private void OnTriggerEnter (Collider obj) {
    if (obj.name.Contains ("Prisoner") && this.gameObject.name.Contains ("Face")) {
      // The face trigger switches itself off so the prisoner cannot fire it twice.
      this.gameObject.SetActive (false);
      heliMemFocusCam.SetActive (false);
      faceCam.SetActive (true);
    }
    else if (obj.name.Contains ("Prisoner") && this.gameObject.name == "Change cam trigger bus focus") {
      faceCam.SetActive (false);
      busFocusCam.SetActive (true);
    }

    //GROUND
    else if (obj.name.Contains ("Prisoner") && this.gameObject.name.Contains ("Moo")) {
      faceCamGround.SetActive (true);
      groundMemFollowCam.SetActive (false);
    }
    else if (obj.name.Contains ("Prisoner") && this.gameObject.name.Contains ("zameen")) {
      faceCamGround.SetActive (false);
      busFocusCamGround.SetActive (true);
    }
    else if (obj.name.Contains ("Prisoner") && this.gameObject.name == "Disable Mems Ground") {
      BusScript.instance.LetsGoGround ();
      Time.timeScale = 1;
    }
    else if (obj.name.Contains ("Prisoner") && this.gameObject.name == "Disable Mems") {
      BusScript.instance.LetsGo ();
      Time.timeScale = 1;

    }

    // This chain is separate from the one above, so a single entry can match one branch in each
    // chain if the trigger's name fits both.
    if (obj.name.Contains ("Prisoner") && this.gameObject.name == "Drop Cam") {
      camHeliPrisonerFollowDrop.SetActive (false);
      faceCamHeliDrop.SetActive (true);
    } else if (obj.name.Contains ("Prisoner") && this.gameObject.name == "Heli Focus Cam") {
      faceCamHeliDrop.SetActive (false);
      cam3.SetActive (true);
    } else if (obj.name.Contains ("Prisoner") && this.gameObject.name == "Start TakeOff") {
      // Hides every heli drop member before the chopper take-off animation, then completes the
      // level 14 seconds later.
      foreach (GameObject mem in BusScript.instance.heliMembersDrop) {
        mem.SetActive (false);
      }

      chopperTakeOffAnimator.SetTrigger ("Start TakeOff");
      StartCoroutine (CompleteLevelHeli ());
    } else if (obj.name.Contains ("Prisoner") && this.gameObject.name == "Drop Cam Ground") {
      camGroundPrisonerFollowDrop.SetActive (false);
      faceCamGroundDrop.SetActive (true);
    } else if (obj.name.Contains ("Prisoner") && this.gameObject.name == "Drop Focus Cam") {
      faceCamGroundDrop.SetActive (false);
      cam3.SetActive (true);
      StartCoroutine (CompleteLevelGround ());
    }
  }

  IEnumerator CompleteLevelHeli () {
    // WaitForSeconds runs on scaled time, so this delay lasts longer while timeScale is below 1;
    // timeScale is reset to 1 before LevelComplete.
    yield return new WaitForSeconds (14);
    Time.timeScale = 1;
    GamePlayManager.instance.LevelComplete ();
  }
  IEnumerator CompleteLevelGround () {
    yield return new WaitForSeconds (5);
    Time.timeScale = 1;
    GamePlayManager.instance.LevelComplete ();
  }
}
