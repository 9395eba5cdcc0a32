/*
 * Links a car object to its CarController.
 */
using UnityEngine;

public class CarBody : MonoBehaviour {
    public CarController controller;
}
