/*
 * Holds money and tickets on a static instance kept across scene loads.
 */
using UnityEngine;

public class Bank : MonoBehaviour {
    public static Bank myBank;
    public int myMoney;
    public int myTickets;

    void Awake() {
        DontDestroyOnLoad(this);
        myBank = this;
    }
}
