using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Heli camera switches and landing, called by timeline or animation events.
/// </summary>
public class HeliEvents : MonoBehaviour {

    public GameObject cam1, cam2, cam3;       // Heli Cameras

    public Animator HeliAnimator;           // To Animate Heli

    // Use This To Land
    public void StartLanding()
    {
        StartCoroutine(LandingStarted());
    }

    IEnumerator LandingStarted()
    {
        // Scaled time, so the landing waits longer while paused or slowed.
        yield return new WaitForSeconds(1f);    // After 1. Second

        // Start Landing With Animation
        HeliAnimator.SetTrigger("Start Landing");
    }

    public void TurnOnCam2()
    {
        cam1.SetActive(false);              // Getting Off Cam 1
        cam2.SetActive(true);               // Getting On Cam 2
    }

    public void TurnOnCam3()
    {
        cam1.SetActive(false);              // Getting Off Cam 1
        cam2.SetActive(false);              // Getting Off Cam 2
        cam3.SetActive(true);               // Getting On Cam 3
    }

    // Drop Member
    public void DropMembers()
    {
        // Hands the passengers over to the bus; the landing camera goes off at the same moment.
        BusScript.instance.EnableMembersPick(1);        // Enabling Members With Cond True
        cam3.SetActive(false);         // Disabling Landing Cam
    }


    // Disable Animation And Enable Path Movement
    public void GoBackHeli()
    {
        // The Animator is turned off first so it no longer drives the transform once the path
        // mover takes over.
        this.GetComponent<Animator>().enabled = false;
        this.GetComponent<SWS.bezierMove>().enabled = true;
    }

}
