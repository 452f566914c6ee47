/*
 * Lets the player pick a steering mode, then reveals the driving controls. The chooser appears
 * half a second after Start. Tilt sets the accelerometer flag, steering sets the wheel flag, and
 * arrows sets neither. Each choice hides the chooser and starts WaitToShowButtons, which after
 * half a real-time second shows the buttons and a pick instruction for five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ControlManager : MonoBehaviour {
  public Animator selectControlsAnimator;
  public Animator onScreenControls;
  public static ControlManager instance;
  public Animator pickDropAnimator;
  public Sprite pickSprite, dropSprite;
  public Image pickDropImage;
  void Start () {

    if (instance == null) {
      instance = this;
    }
    Invoke ("ShowSelectControl", 0.5f);
  }

  void ShowSelectControl () {
    selectControlsAnimator.SetTrigger ("Show Select Controls");
  }

  public void TiltControls () {

    RCC_Settings.instance.useAccelerometerForSteering = true;
    RCC_Settings.instance.useSteeringWheelForSteering = false;
    selectControlsAnimator.SetTrigger ("Hide Select Controls");
    StartCoroutine (WaitToShowButtons ());
    SoundManager.instance.click.Play ();
  }

  public void SteeringControls () {

    RCC_Settings.instance.useAccelerometerForSteering = false;
    RCC_Settings.instance.useSteeringWheelForSteering = true;
    selectControlsAnimator.SetTrigger ("Hide Select Controls");
    StartCoroutine (WaitToShowButtons ());
    SoundManager.instance.click.Play ();
  }

  public void ArrowsControls () {

    RCC_Settings.instance.useAccelerometerForSteering = false;
    RCC_Settings.instance.useSteeringWheelForSteering = false;
    selectControlsAnimator.SetTrigger ("Hide Select Controls");
    StartCoroutine (WaitToShowButtons ());
    SoundManager.instance.click.Play ();
  }

  IEnumerator WaitToShowButtons () {
    // Real time is used so the wait still ends even when timeScale is 0.
    yield return new WaitForSecondsRealtime (0.5f);
    selectControlsAnimator.gameObject.SetActive (false);
    onScreenControls.SetTrigger ("Show Buttons");
    pickDropAnimator.gameObject.SetActive (true);
    pickDropImage.sprite = pickSprite;
    pickDropAnimator.SetTrigger ("Show PickDrop");
    // BusScript later reuses this animator with the drop sprite after the pick-up.
    Invoke ("DisableInstruction", 5);
  }
  void DisableInstruction () {
    pickDropAnimator.gameObject.SetActive (false);
  }
}
