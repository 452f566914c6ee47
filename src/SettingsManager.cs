/*
 * Restores the saved graphics quality on Start (1 low, 2 medium, 3 high), applies it to Unity's
 * QualitySettings and mirrors it on three toggles. It also shows a recommended level based on
 * graphics and system memory. Each setter acts only on a true value from its toggle, then saves
 * and applies its level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    public Toggle lowToggle, mediumToggle, highToggle;
    public Text recommendedSettingsText;


    // Start is called before the first frame update
    void Start()
    {
        CheckQuality();
        CheckRecommended();
    }

    private void CheckQuality()
    {

        // A missing key reads as 0, so a first launch falls to Low and saves 1.
        if (PlayerPrefs.GetInt("Quality Level") == 1)
        {
            LowQualitySettings(true);
        }
        else if (PlayerPrefs.GetInt("Quality Level") == 2)
        {
            MediumQualitySettings(true);
        }
        else if (PlayerPrefs.GetInt("Quality Level") == 3)
        {
            HighQualitySettings(true);
        }
        else
        {
            LowQualitySettings(true);
        }

    }



    public void LowQualitySettings(bool qualityIndexLow)
    {
        // Only a true value acts; false calls leave the toggles and saved level unchanged.
        if (qualityIndexLow)
        {
            lowToggle.isOn = true;
            mediumToggle.isOn = false;
            highToggle.isOn = false;

            PlayerPrefs.SetInt("Quality Level", 1);
            // Stores and applies the same number, so the saved level is also the index into the
            // project's quality list.
            QualitySettings.SetQualityLevel(1);

        }
       

    }

    public void MediumQualitySettings(bool qualityIndexMedium)
    {
        if (qualityIndexMedium)
        {
            lowToggle.isOn = false;
            mediumToggle.isOn = true;
            highToggle.isOn = false;
            PlayerPrefs.SetInt("Quality Level", 2);
            QualitySettings.SetQualityLevel(2);
        }
       

    }


    public void HighQualitySettings(bool qualityIndexHigh)
    {
        if (qualityIndexHigh)
        {
            lowToggle.isOn = false;
            mediumToggle.isOn = false;
            highToggle.isOn = true;
            PlayerPrefs.SetInt("Quality Level", 3);
            QualitySettings.SetQualityLevel(3);
        }
       


    }

    private void CheckRecommended()
    {
        // Sizes are in megabytes, and either figure alone can pull the recommendation down. For
        // example, 2048 MB of graphics memory with 1024 MB of system memory gives Low, because the
        // system-memory test in this first branch already matches.
        if ((SystemInfo.graphicsMemorySize >= 0 && SystemInfo.graphicsMemorySize <= 256)||(SystemInfo.systemMemorySize >= 0 && SystemInfo.systemMemorySize <= 1024))
        {
            recommendedSettingsText.text = "Low Quality ";
        }
        else if ((SystemInfo.graphicsMemorySize > 256 && SystemInfo.graphicsMemorySize <= 512 )|| ( SystemInfo.systemMemorySize > 1024 && SystemInfo.systemMemorySize <= 2048))
        {
            recommendedSettingsText.text = "Medium Quality";
        }
        else if ((SystemInfo.graphicsMemorySize > 512)||(SystemInfo.systemMemorySize > 2048))
        {
            // Reached when neither memory value falls in the low or medium ranges.
            recommendedSettingsText.text = "High Quality";
        }
    }
}
