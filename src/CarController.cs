using UnityEngine;

public class CarController : MonoBehaviour {
    /// <summary>
    /// True while the car runs; false once it has crashed.
    /// </summary>
    public bool IsAlive = true;
    public bool DontDie;
}
