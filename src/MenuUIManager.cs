/*
 * Plays the menu's click and wobble clips once through its object's AudioSource, found in Awake.
 */
using UnityEngine;

public class MenuUIManager : MonoBehaviour {
    public AudioClip click;
    public AudioClip wobble;
    AudioSource aud;

    void Awake() {
        aud = GetComponent<AudioSource>();
    }

    public void Click_Settings() {
        aud.PlayOneShot(click);
    }

    public void WobbleSound() {
        aud.PlayOneShot(wobble);
    }
}
