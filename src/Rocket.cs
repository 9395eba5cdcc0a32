/*
 * Moves straight toward a point set by SetTarget, shifted at random by up to 1.5 units
 * horizontally, and on any collision plays a bomb effect and deactivates itself.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{
    Vector3 target;
    float speed;

    public void SetTarget(Vector3 target_, float speed_) {
        Vector3 vr = Random.insideUnitSphere * 1.5f;
        vr.y = 0;
        target = target_ + vr;
        speed = speed_;
    }

    private void Update() {
        MoveToTarget();
    }

    void MoveToTarget() {
        // MoveTowards stops exactly on the target and does not overshoot it.
        transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * speed);
    }

    private void OnCollisionEnter(Collision c) {
        FxManager.fxMan.PlayBombFx(transform.position);
        gameObject.SetActive(false);
    }

}
