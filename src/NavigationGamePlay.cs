/*
 * Drives the gameplay scene's siren toggle. When the saved music setting is on, it plays gameplay
 * music in place of the shared menu music. It also fades back to the Menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class NavigationGamePlay : MonoBehaviour
{
    public Button sirenButton;
    bool isSirenOn;
    public AudioSource SirenSound;

    public AudioSource gamePlayMusic;
    public static NavigationGamePlay instance;
    void Start()
    {
        
        
        // The first instance keeps the static field; later ones leave it unchanged.
        if (instance == null)
        {
            instance = this;

        }
        // The value 0 means music on and 1 means off, so a missing key (read as 0) counts as on.
        if (PlayerPrefs.GetInt("isMusicOn") == 0)
        {
            gamePlayMusic.Play();
            
            SoundManager.instance.bgMusic.Stop();

        }
    }

    public void Siren()
    {
        // Flips state on each press, driving the button's animator trigger and the siren audio
        // together.
        if (!isSirenOn)
        {
            sirenButton.GetComponent<Animator>().SetTrigger("Siren On");
            isSirenOn = true;
            SirenSound.Play();
         
        }
        else if (isSirenOn)
        {
            sirenButton.GetComponent<Animator>().SetTrigger("Siren Off");
            isSirenOn = false;
            SirenSound.Stop();
         
        }


    }


   
 

    public void GoToMenu()
    {
        GameObject.Find("Fade Outgoing").GetComponent<Animator>().SetTrigger("Fade Outgoing");
        // The Menu scene loads 0.8 s in real time after the fade trigger.
        StartCoroutine(GotoHERE("Menu"));
    }

    IEnumerator GotoHERE(string sceneName)
    {
        yield return new WaitForSecondsRealtime(.8f);
        SceneManager.LoadScene(sceneName);
    }
}
