/*
 * On Awake, becomes the static instance and takes its player from PlayerMaker's GiveRealCar, so
 * PlayerMaker must already exist.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public static GameManager gameMan;
    public bool coinMagnet;
    public Transform player;
    public GameObject newBest;

    void Awake() {
        gameMan = this;
        player = PlayerMaker.pMaker.GiveRealCar().transform;
    }
}
