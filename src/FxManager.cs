/*
 * Plays the game's one-shot sounds through its object's AudioSource, found in Awake. It also moves
 * the dust or bomb particle system to a given point before playing it. Awake sets the static
 * instance.
 */
using UnityEngine;

public class FxManager : MonoBehaviour {
    public static FxManager fxMan;
    public AudioClip horn;
    public AudioClip whip;
    public AudioClip shutter;
    public ParticleSystem dustPs;
    public ParticleSystem bombFx;
    AudioSource aud;

    void Awake() {
        fxMan = this;
        aud = GetComponent<AudioSource>();
    }

    public void PlayHornSound() {
        aud.PlayOneShot(horn);
    }

    public void PlayWhip() {
        aud.PlayOneShot(whip);
    }

    public void GlobalAudioPlayer(AudioClip clip) {
        aud.PlayOneShot(clip);
    }

    public void PlayDustPs(Vector3 pos) {
        dustPs.transform.position = pos;
        dustPs.Play();
    }

    public void PlayBombFx(Vector3 pos) {
        bombFx.transform.position = pos;
        bombFx.Play();
    }
}
