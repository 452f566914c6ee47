/*
 * Holds shared audio sources on one instance that survives scene loads; later copies destroy
 * themselves.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public static SoundManager instance;

    public AudioSource bgMusic, click, error, cheers;


    public int adCounter = 0;
	void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			Destroy (gameObject);
		}
	}
    private void Start()
    {
       
    }

}
