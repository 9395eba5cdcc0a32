/*
 * Detects the player's car passing close to a traffic car. Entering the trigger honks, and leaving
 * it shows an emoji animation and a whip sound 0.3 seconds later, but only if the player is still
 * alive and not flagged DontDie.
 */
using UnityEngine;

public class NearMiss : MonoBehaviour {
    private bool  nearACar;
    private CarBody body;
    Animator anim;
    // Start is called before the first frame update
    void Start() {
        body = transform.parent.GetComponent<CarBody>();
        anim = GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider c) {
        if(c.tag == "TrafficCar") {
            if(c.GetComponent<TrafficCar>() != null) {
                nearACar = true;
            }
            FxManager.fxMan.PlayHornSound();

        }
    }

    private void OnTriggerExit(Collider c) {
        if (c.tag == "TrafficCar" && nearACar) {
            // The flag is cleared at once, so a second exit without a new entry does not queue
            // another call.
            Invoke("ShowNearMiss", 0.3f);
            nearACar = false;
        }
    }

    void ShowNearMiss() {
        if (body.controller.IsAlive && !body.controller.DontDie) {
            anim.SetTrigger("ShowEmoji");
            FxManager.fxMan.PlayWhip();
        }
    }
}
