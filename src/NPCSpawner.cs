/*
 * Shows one randomly chosen object from npcs while this object is enabled, and hides that same one
 * when it is disabled.
 */
using UnityEngine;

public class NPCSpawner : MonoBehaviour {
    public GameObject[] npcs;
    int rand;
    private void OnEnable() {
        rand = Random.Range(0, npcs.Length);
        npcs[rand].SetActive(true);
    }

    private void OnDisable() {
        npcs[rand].SetActive(false);
    }

}
