/*
 * Turns arrow GameObjects on and off for the current level. It keeps ten arrays for each of three
 * groups: arrows shown when a level starts, back arrows, and come arrows. Awake stores the first
 * instance in the static field, and Start then reads GameManager.instance.levelToLoad to enable
 * that level's starting arrows. Other scripts can call EnableBackArrows through the static
 * instance to turn one level's back arrows on and its come arrows off. Both methods match levels 1
 * to 10 only, and any other number changes nothing.
 */
using UnityEngine;

public class LevelDisablingScript : MonoBehaviour {

    /// <summary>
    /// Set in Awake by the first LevelDisablingScript to wake. A second one keeps its own arrays
    /// but is never reachable through this field.
    /// </summary>
    public static LevelDisablingScript instance;

    // Enabled Arrows Per Level
    public GameObject[] lvl1EnabledIArrows;
    /// <summary>
    /// Filled in the Inspector per level. An array left empty makes its level a no-op, but a null
    /// element throws when the loop calls SetActive on it.
    /// </summary>
    public GameObject[] lvl2EnabledIArrows;
    public GameObject[] lvl3EnabledIArrows;
    public GameObject[] lvl4EnabledIArrows;
    public GameObject[] lvl5EnabledIArrows;
    public GameObject[] lvl6EnabledIArrows;
    public GameObject[] lvl7EnabledIArrows;
    public GameObject[] lvl8EnabledIArrows;
    public GameObject[] lvl9EnabledIArrows;
    public GameObject[] lvl10EnabledIArrows;



    // Back Arrows Per Level
    public GameObject[] lvl1BackArrows;
    /// <summary>
    /// Read only by EnableBackArrows, which switches these on for the level it is given.
    /// </summary>
    public GameObject[] lvl2BackArrows;
    public GameObject[] lvl3BackArrows;
    public GameObject[] lvl4BackArrows;
    public GameObject[] lvl5BackArrows;
    public GameObject[] lvl6BackArrows;
    public GameObject[] lvl7BackArrows;
    public GameObject[] lvl8BackArrows;
    public GameObject[] lvl9BackArrows;
    public GameObject[] lvl10BackArrows;

    /// <summary>
    /// Come arrows are only ever switched off here, by EnableBackArrows. They are never switched on
    /// here, so they start in whatever state the scene gives them.
    /// </summary>
    public GameObject[] lvl1ComeArrows;
    public GameObject[] lvl2ComeArrows;
    public GameObject[] lvl3ComeArrows;
    public GameObject[] lvl4ComeArrows;
    public GameObject[] lvl5ComeArrows;
    public GameObject[] lvl6ComeArrows;
    public GameObject[] lvl7ComeArrows;
    public GameObject[] lvl8ComeArrows;
    public GameObject[] lvl9ComeArrows;
    public GameObject[] lvl10ComeArrows;


	// Use this for initialization
  void Awake()
    {
        // Later instances leave the field alone and are not destroyed.
        if(instance == null)
        {
            instance = this;
        }
    }

	void Start () {

        // LevelManager sets levelToLoad from the button index, counting levels from 1. For
        // example, button 3 gives 3 here, which enables lvl3EnabledIArrows.
        DisableItemAccordingToLevel(GameManager.instance.levelToLoad);             // Pass The Level To Ensure To Which Level To Enable
	}


    /// <summary>
    /// This only ever activates objects, despite its name. Arrows missing from the chosen array,
    /// and every other level's arrows, keep the active state they had in the scene.
    /// </summary>
    public void DisableItemAccordingToLevel(int levelNumber)
    {
        // The chain is checked in order and exactly one branch runs. A value of 0, a negative
        // value or anything above 10 matches none, so nothing is enabled.
        if (levelNumber == 1)               // If Level Is 1
        {
            foreach (GameObject lvl1Arrows in lvl1EnabledIArrows)               // Enable All Level 1 Arrows
            {
                lvl1Arrows.SetActive(true);
            }
        }
        else if (levelNumber == 2)                 // If Level Is 2
        {
            foreach (GameObject lvl2Arrows in lvl2EnabledIArrows)              // Enable All Level 2 Arrows
            {
                lvl2Arrows.SetActive(true);
            }
        }
        else if (levelNumber == 3)                  // If Level Is 3
        {
            foreach (GameObject lvl3Arrows in lvl3EnabledIArrows)       // Enable All Level 3 Arrows
            {
                lvl3Arrows.SetActive(true);
            }
        }
        else if (levelNumber == 4)                  // If Level Is 4
        {
            foreach (GameObject lvl4Arrows in lvl4EnabledIArrows)       // Enable All Level 4 Arrows
            {
                lvl4Arrows.SetActive(true);
            }
        }
        else if (levelNumber == 5)                  // If Level Is 5
        {
            foreach (GameObject lvl5Arrows in lvl5EnabledIArrows)       // Enable All Level 5 Arrows
            {
                lvl5Arrows.SetActive(true);
            }
        }
        else if (levelNumber == 6)                  // If Level Is 6
        {
            foreach (GameObject lvl6Arrows in lvl6EnabledIArrows)       // Enable All Level 6 Arrows
            {
                lvl6Arrows.SetActive(true);
            }
        }
        else if (levelNumber == 7)                 // If Level Is 7
        {
            foreach (GameObject lvl7Arrows in lvl7EnabledIArrows)         // Enable All Level 7 Arrows
            {
                lvl7Arrows.SetActive(true);
            }
        }
        else if (levelNumber == 8)                  // If Level Is 8
        {
            foreach (GameObject lvl8Arrows in lvl8EnabledIArrows)
            {
                lvl8Arrows.SetActive(true);
            }
        }
        else if (levelNumber == 9)                  // If Level Is 9
        {
            foreach (GameObject lvl9Arrows in lvl9EnabledIArrows)           // Enable All Level 9 Arrows
            {
                lvl9Arrows.SetActive(true);
            }
        }
        else if (levelNumber == 10)                 // If Level Is 10
        {
            foreach (GameObject lvl10Arrows in lvl10EnabledIArrows)        // Enable All Level 10 Arrows
            {
                lvl10Arrows.SetActive(true);
            }
        }
    }

    /// <summary>
    /// This works on one level at a time: first that level's back arrows are activated, then its
    /// come arrows are deactivated. If the same object sits in both arrays of a level, the later
    /// SetActive(false) wins and it ends up hidden.
    /// </summary>
    public void EnableBackArrows(int levelNumber)
    {
        // Levels outside 1 to 10 fall through every branch and leave all arrows as they are.
        if(levelNumber == 1)
        {
            foreach (GameObject lvl1BackArrow in lvl1BackArrows)
            {
                lvl1BackArrow.SetActive(true);
            }
            // This runs after the back arrows, so the deactivation is the final state for each
            // come arrow.
            foreach (GameObject lvl1ComeArrow in lvl1ComeArrows)
            {
                lvl1ComeArrow.SetActive(false);
            }
        }
        else if (levelNumber == 2)
        {
            foreach (GameObject lvl2BackArrow in lvl2BackArrows)
            {
                lvl2BackArrow.SetActive(true);
            }
            foreach (GameObject lvl2ComeArrow in lvl2ComeArrows)
            {
                lvl2ComeArrow.SetActive(false);
            }
        }
        else if (levelNumber == 3)
        {
            foreach (GameObject lvl3BackArrow in lvl3BackArrows)
            {
                lvl3BackArrow.SetActive(true);
            }
            foreach (GameObject lvl3ComeArrow in lvl3ComeArrows)
            {
                lvl3ComeArrow.SetActive(false);
            }
        }
        else if (levelNumber == 4)
        {
            foreach (GameObject lvl4BackArrow in lvl4BackArrows)
            {
                lvl4BackArrow.SetActive(true);
            }
            foreach (GameObject lvl4ComeArrow in lvl4ComeArrows)
            {
                lvl4ComeArrow.SetActive(false);
            }
        }
        else if (levelNumber == 5)
        {
            foreach (GameObject lvl5BackArrow in lvl5BackArrows)
            {
                lvl5BackArrow.SetActive(true);
            }
            foreach (GameObject lvl5ComeArrow in lvl5ComeArrows)
            {
                lvl5ComeArrow.SetActive(false);
            }
        }
        else if (levelNumber == 6)
        {
            foreach (GameObject lvl6BackArrow in lvl6BackArrows)
            {
                lvl6BackArrow.SetActive(true);
            }
            foreach (GameObject lvl6ComeArrow in lvl6ComeArrows)
            {
                lvl6ComeArrow.SetActive(false);
            }
        }
        else if (levelNumber == 7)
        {
            foreach (GameObject lvl7BackArrow in lvl7BackArrows)
            {
                lvl7BackArrow.SetActive(true);
            }
            foreach (GameObject lvl7ComeArrow in lvl7ComeArrows)
            {
                lvl7ComeArrow.SetActive(false);
            }
        }
        else if (levelNumber == 8)
        {
            foreach (GameObject lvl8BackArrow in lvl8BackArrows)
            {
                lvl8BackArrow.SetActive(true);
            }
            foreach (GameObject lvl8ComeArrow in lvl8ComeArrows)
            {
                lvl8ComeArrow.SetActive(false);
            }
        }
        else if (levelNumber == 9)
        {
            foreach (GameObject lvl9BackArrow in lvl9BackArrows)
            {
                lvl9BackArrow.SetActive(true);
            }
            foreach (GameObject lvl9ComeArrow in lvl9ComeArrows)
            {
                lvl9ComeArrow.SetActive(false);
            }
        }
        else if (levelNumber == 10)
        {
            foreach (GameObject lvl10BackArrow in lvl10BackArrows)
            {
                lvl10BackArrow.SetActive(true);
            }
            foreach (GameObject lvl10ComeArrow in lvl10ComeArrows)
            {
                lvl10ComeArrow.SetActive(false);
            }
        }
    }

}
