/*
 * Spins a pickup every frame. Coins also pulse in size and, while the coin magnet is on, fly
 * toward the player. A non-coin spins five times faster once a CarBody touches it, and re-enabling
 * the object restores the saved speed and full scale.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
    public bool IsCoin;
    public float rotSpeed = 20;
    float iniSpeed;
    float f;

    private void OnEnable() {
        // On the first enable, OnEnable runs before Start, so iniSpeed is still 0 and the restore
        // is skipped.
        if(iniSpeed != 0) {
            rotSpeed = iniSpeed;
        }
        transform.localScale = Vector3.one;
    }

    // Start is called before the first frame update
    void Start()
    {
        iniSpeed = rotSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * rotSpeed);
        if (IsCoin) {   //The Coin
            // Scale swings between 0.6 and 1.0; f grows by 10 per second, so one pulse lasts about
            // 0.63 seconds.
            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f) + Vector3.one * (0.2f * Mathf.Sin(f));
            f += Time.deltaTime * 10f;
            if (GameManager.gameMan.coinMagnet) {
                // Only an upper bound is tested, so coins behind the player also qualify and are
                // pulled in at 25 units per second.
                if ((transform.position.z - GameManager.gameMan.player.position.z) < 5f) {
                    transform.position = Vector3.MoveTowards(transform.position, GameManager.gameMan.player.position + Vector3.up, Time.deltaTime * 25);
                }
            }
        }

    }

    private void OnTriggerEnter(Collider c) {
        if(!IsCoin && c.tag == "CarBody") {
            // For example, the default speed of 20 becomes 100 until the next OnEnable.
            rotSpeed = iniSpeed * 5f;
        }
    }


}
