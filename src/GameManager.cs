/*
 * Keeps the first GameManager alive across scene loads so it can carry levelToLoad and
 * selectedBus; any later copy destroys itself.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

  public static GameManager instance;
  public int levelToLoad;
  public int selectedBus;
  public bool gameIsRestarted;
  public bool startOfGame;

  void Awake () {
    MakeSingleton ();
  }
  // Use this for initialization
  void Start () {

  }

  void MakeSingleton () {
    if (instance == null) {
      instance = this;
      DontDestroyOnLoad (this.gameObject);
    } else {
      Destroy (this.gameObject);
    }
  }

}
