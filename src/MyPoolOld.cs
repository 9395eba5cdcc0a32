/*
 * Keeps ready-made, inactive copies of six land prefabs, a chicken and a broken car so they can be
 * reused instead of created on demand. Awake fills every list and publishes the instance through
 * the static poolOld field, so other scripts must not ask for objects before it has run. Each
 * getter hands back the first inactive copy from its list, adds a new copy when canGrow is set,
 * and otherwise returns null. Separately, a repeating timer turns off registered physics objects
 * that the player has left behind.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyPoolOld : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the most recent instance; callers reach every list through it.
    /// </summary>
    public static MyPoolOld poolOld;
    public bool traffic = true;
    public GameObject Land_100;
    public GameObject Land_50;
    public GameObject LAND_50_Double;
    public GameObject LAND_50_TRAIN;
    public GameObject LAND_50_BrokenTrain;
    public GameObject LAND_50_Broken;
    public float land_100_Diff;
    public float land_50_Diff;
    public float land_50_Double_Diff;
    public float land_50_Train_Diff;

    /// <summary>
    /// When true, a getter that finds no inactive copy instantiates one and keeps it in its list;
    /// when false it returns null, so callers must handle a null result.
    /// </summary>
    public bool canGrow;

    //Pools
    List<GameObject> pooled_Land_100;
    List<GameObject> pooled_Land_50;
    List<GameObject> pooled_Land_50_Double;
    List<GameObject> pooled_Land_50_Train;
    List<GameObject> pooled_LAND_50_BrokenTrain;
    List<GameObject> pooled_LAND_50_Broken;

    /// <summary>
    /// One count is shared by all six land lists, so with the default of 4 Awake makes 6 × 4 = 24
    /// land objects.
    /// </summary>
    public int landPoolAmount = 4;
    /// <summary>
    /// animalPoolAmount sizes the chicken list and obsPoolAmount the broken-car list; after Awake
    /// they change size only through canGrow.
    /// </summary>
    public int animalPoolAmount = 4;
    public int obsPoolAmount = 4;

    public GameObject brokenCar;
    public GameObject chicken;

    List<GameObject> pooledChicken;
    List<GameObject> pooledBrokenCar;
    /// <summary>
    /// Not filled in this class; GetRandomCar draws only from whatever it already holds.
    /// </summary>
    public List<GameObject> cars;

    /// <summary>
    /// Starts empty and nothing in this class adds to it; DisablePhysicsObjects scans it once a
    /// second.
    /// </summary>
    public List<GameObject> physicsObjects = new List<GameObject>();
    Transform player;

    private void Awake() {
        poolOld = this;
        // An object tagged Player must exist when Awake runs, otherwise FindGameObjectWithTag
        // yields null and the .transform access throws.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        pooled_Land_100 = new List<GameObject>();
        // Each copy is deactivated right away because the getters treat an inactive object as free
        // to hand out.
        for(int i = 0; i < landPoolAmount; i++) {
            GameObject space = Instantiate(Land_100);
            space.SetActive(false);
            pooled_Land_100.Add(space);
        }

        pooled_Land_50 = new List<GameObject>();
        for (int i = 0; i < landPoolAmount; i++) {
            GameObject space = Instantiate(Land_50);
            space.SetActive(false);
            pooled_Land_50.Add(space);
        }

        pooled_Land_50_Double = new List<GameObject>();
        for (int i = 0; i < landPoolAmount; i++) {
            GameObject space = Instantiate(LAND_50_Double);
            space.SetActive(false);
            pooled_Land_50_Double.Add(space);
        }

        pooled_Land_50_Train = new List<GameObject>();
        for (int i = 0; i < landPoolAmount; i++) {
            GameObject space = Instantiate(LAND_50_TRAIN);
            space.SetActive(false);
            pooled_Land_50_Train.Add(space);
        }

        pooled_LAND_50_BrokenTrain = new List<GameObject>();
        for (int i = 0; i < landPoolAmount; i++) {
            GameObject land = Instantiate(LAND_50_BrokenTrain);
            land.SetActive(false);
            pooled_LAND_50_BrokenTrain.Add(land);
        }

        pooled_LAND_50_Broken = new List<GameObject>();
        for (int i = 0; i < landPoolAmount; i++) {
            GameObject land = Instantiate(LAND_50_Broken);
            land.SetActive(false);
            pooled_LAND_50_Broken.Add(land);
        }
        //Animals Pooling
        pooledChicken = new List<GameObject>();
        for(int i = 0; i < animalPoolAmount; i++) {
            GameObject animal = Instantiate(chicken);
            animal.SetActive(false);
            pooledChicken.Add(animal);
        }

        //Obstacle Pooling
        pooledBrokenCar = new List<GameObject>();
        for (int i = 0; i < obsPoolAmount; i++) {
            GameObject obs = Instantiate(brokenCar);
            obs.SetActive(false);
            pooledBrokenCar.Add(obs);
        }

        // The first check runs 1 second after Awake and then once per second.
        InvokeRepeating("DisablePhysicsObjects", 1.0f, 1.0f);
    }
    
    /// <summary>
    /// Turns off active entries that trail the player by more than 10 units on z: with the player
    /// at z 50, an object at z 38 is 12 behind and is deactivated, while one at z 41 (9 behind)
    /// stays on. Objects ahead of the player give a negative difference and are never touched.
    /// </summary>
    void DisablePhysicsObjects() {
        foreach(GameObject p in physicsObjects) {
            if (p.activeInHierarchy) {
                if(player.position.z - p.transform.position.z > 10.0f) {
                    p.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns the first inactive copy without activating it, so the caller must call
    /// SetActive(true); until it does, the next call returns the same copy. The other Get methods
    /// below work the same way on their own list and prefab.
    /// </summary>
    public GameObject Get_Land_100() {
        for (int i = 0; i < pooled_Land_100.Count; i++) {
            if (!pooled_Land_100[i].activeInHierarchy) {
                return pooled_Land_100[i];
            }
        }
        //we grow
        if (canGrow) {
            GameObject space = Instantiate(Land_100);
            pooled_Land_100.Add(space);
            return space;
        }
        return null;
    }

    public GameObject Get_Land_50() {
        for (int i = 0; i < pooled_Land_50.Count; i++) {
            if (!pooled_Land_50[i].activeInHierarchy) {
                return pooled_Land_50[i];
            }
        }
        //we grow
        if (canGrow) {
            GameObject space = Instantiate(Land_50);
            pooled_Land_50.Add(space);
            return space;
        }
        return null;
    }


    public GameObject Get_Land_50_Double() {

        for (int i = 0; i < pooled_Land_50_Double.Count; i++) {
            if (!pooled_Land_50_Double[i].activeInHierarchy) {
                return pooled_Land_50_Double[i];
            }
        }
        //we grow
        if (canGrow) {
            GameObject space = Instantiate(LAND_50_Double);
            pooled_Land_50_Double.Add(space);
            return space;
        }
        return null;
    }

    public GameObject Get_Land_50_Train() {

        for (int i = 0; i < pooled_Land_50_Train.Count; i++) {
            if (!pooled_Land_50_Train[i].activeInHierarchy) {
                return pooled_Land_50_Train[i];
            }
        }
        //we grow
        if (canGrow) {
            GameObject space = Instantiate(LAND_50_TRAIN);
            pooled_Land_50_Train.Add(space);
            return space;
        }
        return null;
    }


    public GameObject Get_Land_50_BrokenTr() {
        for (int i = 0; i < pooled_LAND_50_BrokenTrain.Count; i++) {
            if (!pooled_LAND_50_BrokenTrain[i].activeInHierarchy) {
                return pooled_LAND_50_BrokenTrain[i];
            }
        }
        //we grow
        if (canGrow) {
            GameObject land = Instantiate(LAND_50_BrokenTrain);
            pooled_LAND_50_BrokenTrain.Add(land);
            return land;
        }
        return null;
    }

    public GameObject Get_Land_50_Broken() {
        for (int i = 0; i < pooled_LAND_50_Broken.Count; i++) {
            if (!pooled_LAND_50_Broken[i].activeInHierarchy) {
                return pooled_LAND_50_Broken[i];
            }
        }
        //we grow
        if (canGrow) {
            GameObject land = Instantiate(LAND_50_Broken);
            pooled_LAND_50_Broken.Add(land);
            return land;
        }
        return null;
    }

    /// <summary>
    /// Takes the first inactive entry, not a random one, and unlike the pool getters activates it
    /// before returning it. It never grows the list and returns null when every car is active or
    /// the list is empty.
    /// </summary>
    public GameObject GetRandomCar() {
        for (int i = 0; i < cars.Count; i++) {
            if (!cars[i].activeInHierarchy) {
                cars[i].SetActive(true);
                return cars[i];
            }
        }
        return null;
    }
    //Get Animals with this

    public GameObject GetChicken() {
        for(int i = 0; i < pooledChicken.Count; i++) {
            if (!pooledChicken[i].activeInHierarchy) {
                return pooledChicken[i];
            }
        }
        //we grow
        if (canGrow) {
            GameObject animal = Instantiate(chicken);
            pooledChicken.Add(animal);
            return animal;
        }
        return null;
    }

    public GameObject GetObstacle() {
        for(int i = 0; i < pooledBrokenCar.Count; i++) {
            if (!pooledBrokenCar[i].activeInHierarchy) {
                return pooledBrokenCar[i];
            }
        }
        //we grow
        if (canGrow) {
            GameObject obs = Instantiate(brokenCar);
            pooledBrokenCar.Add(obs);
            return obs;
        }
        return null;
    }



    /// <summary>
    /// Bypasses the chicken list: each call makes a new instance that no list holds, so GetChicken
    /// never reuses it.
    /// </summary>
    public GameObject GiveRandomAnimal() {
        return Instantiate(chicken);
    }

    /// <summary>
    /// Likewise bypasses the broken-car list and makes a new instance on every call.
    /// </summary>
    public GameObject GiveRandomObstacle() {
        return Instantiate(brokenCar);
    }
}
