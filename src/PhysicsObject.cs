/*
 * Plays a hit sound and a dust effect whenever this body collides with anything, and gives it a
 * small random push when the other object is tagged Player.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PhysicsObject : MonoBehaviour
{
    public AudioClip hit;
    AudioSource aud;
    public Vector3 iniPos;
    Rigidbody rig;

    private void OnEnable() {
    }

    // Start is called before the first frame update
    void Start()
    {
        aud = GetComponent<AudioSource>();
        aud.spatialBlend = 1;
        rig = GetComponent<Rigidbody>();
        iniPos = transform.localPosition;
    }

    void OnCollisionEnter(Collision c) {
        if (hit != null) {
            aud.PlayOneShot(hit);
        }

        if (c.gameObject.tag == "Player") {
            // x falls in ±0.2, y in 0 to 0.25 and z in 0 to 0.33, so the push never points
            // downward or backward along z.
            Vector3 dir = new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(0f, 0.25f), Random.Range(0f, 0.33f));
            rig.AddForce(dir, ForceMode.Impulse);
        }
        FxManager.fxMan.PlayDustPs(c.contacts[0].point);

    }
}
