/*
 * Drives the settings screen. On start it restores the music, shadow and resolution choices from
 * PlayerPrefs, and each frame it turns a click on the Radio object or a Shadow-tagged collider
 * into a toggle. Each toggle keeps the animator state, the actual audio or light setting, the
 * PlayerPrefs key and the ProgressManager flag in step. Resolution indices 0 to 2 select entries
 * from ProgressManager.progress.screenReses, so that array must be filled before RestoreSettings
 * runs. The sun transforms spin and bob continuously.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

    Animator anim;
    private bool Music = true;
    private bool Shadow = true;

    public Transform[] suns;
    public Light light;
    public AudioListener listener;
    public AudioSource radioPlayer;

    MenuUIManager menuUI;
    public Transform[] resTexts;
    int resId;

    // Start is called before the first frame update
    void Start() {
        anim = GetComponent<Animator>();
        menuUI = GameObject.FindGameObjectWithTag("UI").GetComponent<MenuUIManager>();
        RestoreSettings();
    }

    void RestoreSettings() {
        // Missing keys default to 1, so music and shadows start on for a first-time player.
        int music = PlayerPrefs.GetInt("Music", 1);
        if (music == 1) {
            Music = true;
        } else {
            Music = false;
        }
        int shadow = PlayerPrefs.GetInt("Shadow", 1);
        if (shadow == 1) {
            Shadow = true;
        } else {
            Shadow = false;
        }
        // Only the off states are applied here; the on states are left as the scene already has
        // them.
        if (!Music) {
            anim.SetTrigger("RadioOff");
            radioPlayer.Stop();
        }
        if (!Shadow) {
            anim.SetTrigger("ShadowOff");
            light.shadows = LightShadows.None;
        }

        ProgressManager.progress.IsMusicOn = Music;
        ProgressManager.progress.IsShadowOn = Shadow;

        // The value 11 marks that no resolution was ever saved; any other stored value is used
        // directly as an index into screenReses.
        resId = PlayerPrefs.GetInt("resolution", 11);
        if (resId == 11) {
            // systemMemorySize is in megabytes, and integer division maps 1800 MB to 1 (index 0),
            // 2500 MB to 2 (index 1) and 4000 MB to 4 (index 2). The chosen index is not written
            // back to PlayerPrefs, so this check repeats on every start until TogglePixels saves a
            // value.
            int ram = (SystemInfo.systemMemorySize / 1000);
            if (ram < 2) {
                Screen.SetResolution((int)ProgressManager.progress.screenReses[0].x, (int)ProgressManager.progress.screenReses[0].y, true);
                resId = 0;
            } else if (ram < 3) {
                Screen.SetResolution((int)ProgressManager.progress.screenReses[1].x, (int)ProgressManager.progress.screenReses[1].y, true);
                resId = 1;
            } else {
                Screen.SetResolution((int)ProgressManager.progress.screenReses[2].x, (int)ProgressManager.progress.screenReses[2].y, true);
                resId = 2;
            }
        } else {
            Screen.SetResolution((int)ProgressManager.progress.screenReses[resId].x, (int)ProgressManager.progress.screenReses[resId].y, true);
        }



    }

    // Update is called once per frame
    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit)) {
                // The radio is matched by object name and the shadow control by tag; after either
                // toggle, Click_Settings is called on the menu UI.
                if (hit.collider.name == "Radio") {
                    ADController.ShowAD0809();
                    ToggleMusic();
                    menuUI.Click_Settings();
                } else if (hit.collider.tag == "Shadow") {
                    ADController.ShowAD0809();
                    ToggleShadow();
                    menuUI.Click_Settings();
                }
            }
        }

        RotateSuns();
    }

    void ToggleMusic() {
        // Each branch flips Music, then writes the new value to PlayerPrefs as 0 or 1 and to
        // ProgressManager, so the three agree after every click.
        if (Music) {
            Music = !Music;
            anim.SetTrigger("RadioOff");
            radioPlayer.Pause();
            PlayerPrefs.SetInt("Music", 0);
            ProgressManager.progress.IsMusicOn = Music;
        } else {
            Music = !Music;
            anim.SetTrigger("RadioOn");
            radioPlayer.Play();
            PlayerPrefs.SetInt("Music", 1);
            ProgressManager.progress.IsMusicOn = Music;
        }
    }

    void ToggleShadow() {
        if (Shadow) {
            Shadow = !Shadow;
            anim.SetTrigger("ShadowOff");
            light.shadows = LightShadows.None;
            PlayerPrefs.SetInt("Shadow", 0);
            ProgressManager.progress.IsShadowOn = Shadow;
        } else {
            Shadow = !Shadow;
            anim.SetTrigger("ShadowOn");
            // Turning shadows back on always selects Hard shadows, whatever type the light had in
            // the scene.
            light.shadows = LightShadows.Hard;
            PlayerPrefs.SetInt("Shadow", 1);
            ProgressManager.progress.IsShadowOn = Shadow;
        }
    }
    /// <summary>
    /// Cycles resId 0 → 1 → 2 → 0, applies it in full screen and saves it, so RestoreSettings uses
    /// that index directly on later starts.
    /// </summary>
    void TogglePixels() {
        resId++;
        if (resId > 2) {
            resId = 0;
        }
        Screen.SetResolution((int)ProgressManager.progress.screenReses[resId].x, (int)ProgressManager.progress.screenReses[resId].y, true);
        PlayerPrefs.SetInt("resolution", resId);
    }

    /// <summary>
    /// Opens one of four external profile pages for i from 1 to 4; any other value does nothing.
    /// </summary>
    void OpenSocialLinks(int i) {
        if (i == 1) {
            Application.OpenURL("https://www.facebook.com/TelneVex");
        } else if (i == 2) {
            Application.OpenURL("https://www.twitter.com/TelneVex");
        } else if (i == 3) {
            Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID");
        } else if (i == 4) {
            Application.OpenURL("https://www.instagram.com/TelneVex");
        }
    }

    float f;
    /// <summary>
    /// Each sun rotates 4 degrees per second about y and 2 about z, and its local position is reset
    /// to zero plus a bob of ±0.05 in y. f advances 0.5 per second, so one bob lasts about 12.6
    /// seconds.
    /// </summary>
    void RotateSuns() {
        foreach (Transform s in suns) {
            s.Rotate(new Vector3(0, 1, 0.5f) * Time.deltaTime * 4);
            s.localPosition = Vector3.zero + new Vector3(0, Mathf.Sin(f) * 0.05f, 0);
        }
        f += 0.5f * Time.deltaTime;
    }
}
