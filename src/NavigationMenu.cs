/*
 * Runs the main menu. Buttons open links or switch scenes after a fade, and sound and music
 * choices are stored in PlayerPrefs and reapplied on Start. Settings and OKForSettings only flip
 * the blurNow and UnblurNow flags and the raycast block; Update then eases the shader's "_Size"
 * toward 3.5 or 0 each frame. Start also begins an async load of "Bus Selection" with activation
 * held back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class NavigationMenu : MonoBehaviour
{
    public string privacyLink, rateLink, moreLink;
    public Animator FadeOutgoingAnimator, settingsBlurAnimator, settingsBoxAnimator;
    public Material blurMat;
    /// <summary>
    /// Lerp rates per second, multiplied by Time.deltaTime each frame.
    /// </summary>
    public float speedToUnBlur, speedToBlur;
    /// <summary>
    /// Current blur size written to the material's "_Size"; Update moves it between 0 and about
    /// 3.5.
    /// </summary>
    public float lerpBlur;
    public bool blurNow, UnblurNow;
    public Image blurBG;

    /// <summary>
    /// Async load of "Bus Selection" started in Start; with allowSceneActivation false, Unity holds
    /// such a load at progress 0.9.
    /// </summary>
    private AsyncOperation ao;

    public Toggle soundBtn, musicBtn;

    public static NavigationMenu instance;

    #region SetInstance

    private void Awake() {
		if (instance == null) {
            instance = this;
		}
	}

    #endregion

    void Start()
    {
        // Opens the menu unblurred; lerpBlur must also start near 0 for the blur-in to begin from
        // there.
        blurMat.SetFloat("_Size", 0);

        ao = SceneManager.LoadSceneAsync("Bus Selection");
        ao.allowSceneActivation = false;


        CheckSoundMusic();

    }

    // Update is called once per frame
    void Update()
    {
        if (UnblurNow && !blurNow)
        {
            // Lerp toward 0 only approaches it, so easing stops below 0.1. For example, at speed 5
            // and 60 fps, each frame keeps about 92% of the value.
            if (lerpBlur > .1f)
            {
                lerpBlur = Mathf.Lerp(lerpBlur, 0f, speedToUnBlur * Time.deltaTime);
                blurMat.SetFloat("_Size", lerpBlur);
            }
        }
        if (!UnblurNow && blurNow)
        {
            // Stops above 3.4 because the Lerp toward 3.5 never quite reaches it.
            if (lerpBlur < 3.4f)
            {
                lerpBlur = Mathf.Lerp(lerpBlur, 3.5f, speedToBlur * Time.deltaTime);
                blurMat.SetFloat("_Size", lerpBlur);
            }
        }
    }
    public void Privacy()
    {
        SoundManager.instance.click.Play();
        Application.OpenURL(privacyLink);
    }
    public void Rate()
    {
        SoundManager.instance.click.Play();
        Application.OpenURL(rateLink);  
    }
    public void Settings()
    {
        blurNow = true;
        UnblurNow = false;
        // The blur image starts catching raycasts, so menu buttons behind it cannot be pressed
        // while settings are open.
        blurBG.GetComponent<Image>().raycastTarget = true;
        // The settings box appears 0.32 s later, after the blur has begun.
        StartCoroutine(WaitToShowSettingsBox());
        SoundManager.instance.click.Play();
    }
    IEnumerator WaitToShowSettingsBox()
    {
        yield return new WaitForSecondsRealtime(.32f);
        settingsBoxAnimator.SetTrigger("Show Settings box");
    }
    public void OKForSettings()
    {
        settingsBoxAnimator.SetTrigger("Hide Settings box");
        StartCoroutine(WaitToHideSettingsBlur());
        SoundManager.instance.click.Play();
    }
    IEnumerator WaitToHideSettingsBlur()
    {
        // Waits for the hide animation before unblocking input and reversing the blur.
        yield return new WaitForSecondsRealtime(.32f);
        blurBG.GetComponent<Image>().raycastTarget = false;
        blurNow = false;
        UnblurNow = true;
    }
    public void More()
    {
        SoundManager.instance.click.Play();
        Application.OpenURL(moreLink);
    }

    public void Play()
    {
        FadeOutgoingAnimator.SetTrigger("Fade Outgoing");
        StartCoroutine(LoadThisLevel("Bus Selection"));
        SoundManager.instance.click.Play();
        
    }

    public IEnumerator LoadThisLevel(string levelName)
    {
        // Waits 0.8 s in real time so the fade-out finishes before the scene changes.
        yield return new WaitForSecondsRealtime(.8f);
        SceneManager.LoadScene(levelName);
        if(ao.progress == 0.9f)
        {
            ao.allowSceneActivation = true;
        }

    }

    public void SoundOnOff()
    {
        SoundManager.instance.click.Play();
        if (soundBtn.isOn)
        {
            AudioListener.volume = 1;
            // The value 0 means sound on and 1 means off, so a missing key reads as on.
            PlayerPrefs.SetInt("isSoundOn", 0);
        }
        else
        {
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("isSoundOn", 1);
        }

    }

    /// <summary>
    /// Gets the toggle's new value and uses the same encoding, 0 on and 1 off, that
    /// NavigationGamePlay reads.
    /// </summary>
    public void MusicOnOff(bool isMusicOn)
    {
        SoundManager.instance.click.Play();
        if (isMusicOn)
        {

            Debug.Log("Music ON");

            PlayerPrefs.SetInt("isMusicOn", 0);
            SoundManager.instance.bgMusic.Play();


        }
        else if (!isMusicOn)
        {
            Debug.Log("Music OFF");

            PlayerPrefs.SetInt("isMusicOn", 1);
            // Pausing keeps the playback position, while CheckSoundMusic uses Stop.
            SoundManager.instance.bgMusic.Pause();
        }

    }

    void CheckSoundMusic()
    {
        // Restores the saved state; stored values other than 0 and 1 leave the volume and toggles
        // unchanged.
        if(PlayerPrefs.GetInt("isSoundOn") == 0)
        {
            AudioListener.volume = 1;
            soundBtn.isOn = true;
        }
        else if (PlayerPrefs.GetInt("isSoundOn") == 1)
        {
            AudioListener.volume = 0;
            soundBtn.isOn = false;
        }


        if (PlayerPrefs.GetInt("isMusicOn") == 0)
        {
            musicBtn.isOn = true;
            SoundManager.instance.bgMusic.Play();
        }
        else if (PlayerPrefs.GetInt("isMusicOn") == 1)
        {
            musicBtn.isOn = false;
            SoundManager.instance.bgMusic.Stop();
        }
    }

}
