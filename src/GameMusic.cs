/*
 * Exposes the most recently awakened component statically so other code can play the crash clip at
 * its position.
 */
using UnityEngine;

public class GameMusic : MonoBehaviour {
	public static GameMusic instance;
    public AudioClip ac_crash;

    void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
        
	}

    public void SoundCrash() {
        AudioSource.PlayClipAtPoint(ac_crash, transform.position);
    }
}
