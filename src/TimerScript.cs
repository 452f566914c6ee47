/*
 * Counts a level's time limit down in one-second steps while isTimeStarted is set, shrinking a
 * fill image and starting a beep at ten seconds left. At zero it reports a level fail and freezes
 * the player's car. Update launches one Timer coroutine at a time, using cooroutineStopped as the
 * guard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour
{
    public float time;
    public bool isTimeStarted;
    public Image timersBG;
    public float convertedTime;
    bool cooroutineStopped;


    public static TimerScript instance;
    public float[] LevelTimers;

    public AudioSource beepSound;
    bool beepStarted;

    public Text timeLeft;

    // Start is called before the first frame update
    void Start()
    {
        // GameManager.levelToLoad picks the limit, so it must be a valid index into LevelTimers.
        time = LevelTimers[GameManager.instance.levelToLoad];

        if(instance == null)
        {
            instance = this;
        }

        // Fill removed per second: a 60-second limit gives 1/60, so the image empties as time
        // reaches 0.
        convertedTime = 1f / time;
    }

    // Update is called once per frame
    void Update()
    {
        if (isTimeStarted && !cooroutineStopped)
        {
            StartCoroutine(Timer());
        }

        if (time == 0 && isTimeStarted)
        {
            // Clearing the flag first means the fail branch and Timer starts do not repeat on
            // later frames.
            isTimeStarted = false;
            GamePlayManager.instance.LevelFail();
            beepSound.Stop();
            FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>().isKinematic = true;
        }

    }

    IEnumerator Timer()
    {
        if (isTimeStarted)
        {
            // Set before the wait so Update does not start another coroutine during this second.
            cooroutineStopped = true;
            yield return new WaitForSecondsRealtime(1f);
            timersBG.fillAmount -= convertedTime;
            time -= 1;

            if (time <= 10 && !beepStarted)
            {

                beepStarted = true;
                StartBeep();
            }
            cooroutineStopped = false;
        }
        


    }

    public void StartBeep()
    {
        beepSound.Play();
    }
    public void StopBeep()
    {
        beepSound.Stop();
    }


}
