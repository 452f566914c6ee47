using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu buttons: play goes to bus selection, the rest open links set in the inspector.
/// </summary>
public class MenuScript : MonoBehaviour
{

    [SerializeField]
    private string More_By_Us_URL;         // More Games Link

    [SerializeField]
    private string Rate_Us;                  // Rating Link

    [SerializeField]
    private string Privacy_Policy;               // Privacy Policy Link

    // For Play Button

    public void Play()
    {
        // Checking.WaitAndDo is given the scene name to go to.
        StartCoroutine(Checking.WaitAndDo("Bus Selection"));             // Take To Bus Selection Level
    }

    public void ShowSettings()
    {
        NavigationMenu.instance.Settings();
    }



    // Buttons

    public void MoreByUs()
    {
        Application.OpenURL(More_By_Us_URL);
    }


    public void RateUs()
    {
        Application.OpenURL(Rate_Us);
    }


    public void Privacy()
    {
        Application.OpenURL(Privacy_Policy);
    }
}
