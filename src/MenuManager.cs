/*
 * Holds whether the menu is at the shop.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
    public bool AtShop;
}
