/*
 * Records whether a shop car has been bought.
 */
using UnityEngine;

public class CarMenuId : MonoBehaviour {
    public bool bought;
}
