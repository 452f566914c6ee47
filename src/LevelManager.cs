using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Level select screen: reads saved unlock flags into buttons and starts unlocked levels through
/// the loading scene.
/// </summary>
public class LevelManager : MonoBehaviour {

    public Button[] levelButtons;                       // Button Array
    /// <summary>
    /// Indexed from 1 to totalLevels, so this array and both button and sprite arrays need
    /// totalLevels + 1 slots; slot 0 is never set here.
    /// </summary>
    public bool[] levelStatusBools;                     // Check If Level Unlocked
    public Sprite[] levelNumsImages;                    // Sprites Array For Levels When Unlocked
    public Sprite lockLevelImage;                       // Image When Level Locked
    public Animator levelLockedStrip;                   // Animation For The Lock

    /// <summary>
    /// Changing this needs the arrays resized to match; 10 needs at least 11 entries each.
    /// </summary>
    public int totalLevels = 10;                        // How Many Levels To Unlock


	// Use this for initialization
	void Start () {

        CheckForUnlockedLevels();                                      // Checking The Levels To Unlock
        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");  
    }

    // For Loading A Level
    public void LoadThisLevel(int levelIndex)
    {
        // levelIndex is used as given and also becomes levelToLoad, so button indices must match
        // the per-level arrays in play.
        if(levelStatusBools[levelIndex])                                     // If Level IS Unlocked
        {
            GameManager.instance.levelToLoad = levelIndex;                   // Pass The Level

            GameObject.Find("Fade Outgoing").GetComponent<Animator>().SetTrigger("Fade Outgoing");  // To Start The Fade

            SoundManager.instance.click.Play();                              // Play Click

            StartCoroutine(GotoHERE("Loading Scene"));                   // Choose The Level 
        }
        else if(!levelStatusBools[levelIndex])                            // If Level Is Locked
        {
            Debug.Log("Level Locked");
            levelLockedStrip.SetTrigger("Show Level Locked");            // Start Animation
            SoundManager.instance.error.Play();                        // Play Error Sound

        }

    }

    // To Go Back To Menu Scene
    public void GotoMenu()
    {
        GameObject.Find("Fade Outgoing").GetComponent<Animator>().SetTrigger("Fade Outgoing");      // For Fade

        StartCoroutine(GotoHERE("Bus Selection"));                           // For Going To Bus Selection
        SoundManager.instance.click.Play();                              // Play Click Sound When This Function Is Called
    }


    IEnumerator GotoHERE(string sceneToLoad)
    {
        yield return new WaitForSecondsRealtime(0.8f);              // For Starting The Fade

        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToLoad);               // Go To The Given Scene
    } 

    // To Check For Unlocked Levels
    void CheckForUnlockedLevels()
    {
        // Level 1 is written unlocked on every visit, so it is open even on first launch.
        PlayerPrefs.SetInt("Level1", 1);                     // For First Level


        for (int i = 1; i <= totalLevels; i++)                             // For Mentioning The Total Number Of Levels
        {
            // Only the values 1 and 0 are handled; any other saved value leaves that slot and
            // button as they were.
            if (PlayerPrefs.GetInt("Level" + i) == 1)                                  // If Level Is Unlocked
            {
                levelStatusBools[i] = true;                                           // Declare The Level As Unlocked
                levelButtons[i].image.sprite = levelNumsImages[i];                        // Change Sprite To Number
            }
            else if(PlayerPrefs.GetInt("Level" + i) == 0)             // If Level Is Locked
            {
                levelStatusBools[i] = false;                     // Declare Level As Locked
                levelButtons[i].image.sprite = lockLevelImage;        // Change Sprite To Lock
            }
        }

    }

}
