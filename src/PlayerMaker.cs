/*
 * Persists across scenes and exposes itself through pMaker to spawn the selected car, play one-off
 * sounds and run scene changes behind a loading animation. LoadScene and HideLoading must be
 * paired, because IsLoading blocks further loads until HideLoading's 0.15 second delay has cleared
 * the flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMaker : MonoBehaviour
{
    public static PlayerMaker pMaker;
    public int selectedCarId = 0;
    public GameObject[] realCars;
    public int sceneToLoad;
    Animator loadingAnim;
    bool IsLoading;
    AudioSource aud;

    void Awake()
    {
        DontDestroyOnLoad(this);
        pMaker = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        loadingAnim = GetComponentInChildren<Animator>();
        aud = GetComponent<AudioSource>();
    }
    public GameObject GiveRealCar() {
        // selectedCarId must be a valid index into realCars.
        return Instantiate(realCars[selectedCarId]);
    }

    public void LoadScene(int sceneNum) {
        if (!IsLoading) {
            IsLoading = true;
            loadingAnim.SetTrigger("LoadingIn");
            sceneToLoad = sceneNum;
            // The 0.25 second delay gives the LoadingIn animation time to start before the scene
            // is replaced.
            Invoke("LoadLevel", 0.25f);
        }
    }
    void LoadLevel() {
        SceneManager.LoadScene(sceneToLoad);
    }

    public void HideLoading() {
        if (IsLoading) {
            Invoke("HideLoadingNow", 0.15f);
        }
    }

    void HideLoadingNow() {
        loadingAnim.SetTrigger("LoadingOut");
        IsLoading = false;
    }

    public void PlayGlobalSound(AudioClip clip) {
        aud.PlayOneShot(clip);
    }
}
