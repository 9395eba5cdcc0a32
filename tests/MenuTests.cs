/*
 * Drives the menu scene frame by frame and checks what its behaviours leave behind: animator
 * triggers, audio logs, stored PlayerPrefs, light and screen settings, and which objects a scene
 * load keeps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
    Animator anim => Find("Settings").GetComponent<Animator>();
    ProgressManager progress => ProgressManager.progress;

    /// <summary>
    /// Host.Frame clears mouseDown at its end, so each tap is a press lasting exactly one frame.
    /// </summary>
    void Tap(float x, float y) {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseDown = true;
        Host.Frame(0.02f);
    }

    [Fact]
    public void Settings_restore_on_by_default_and_the_render_size_from_memory() {
        Assert.True(progress.IsMusicOn && progress.IsShadowOn);
        Assert.Empty(anim.triggers);
        Assert.Equal(LightShadows.Hard, Find("Light").GetComponent<Light>().shadows);
        // On a 1920×1080 screen, 2500 MB of memory gives a starting width of 1440.
        // systemMemorySize is static, so the value from the last pass stays set for later tests.
        foreach (var (memory, width) in new[] { (1800, 960), (2500, 1440), (3000, 1920) }) {
            SystemInfo.systemMemorySize = memory;
            Open(1920, 1080);
            Assert.Equal(width, Screen.width);
        }
    }

    [Fact]
    public void Settings_restore_what_was_stored() {
        PlayerPrefs.SetInt("Music", 0);
        PlayerPrefs.SetInt("Shadow", 0);
        PlayerPrefs.SetInt("resolution", 0);
        Open(1920, 1080);
        Assert.Equal(new[] { "RadioOff", "ShadowOff" }, Find("Settings").GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "Stop" }, Find("Radio").GetComponent<AudioSource>().log);
        Assert.Equal(LightShadows.None, Find("Light").GetComponent<Light>().shadows);
        Assert.False(ProgressManager.progress.IsMusicOn || ProgressManager.progress.IsShadowOn);
        Assert.Equal(960, Screen.width);
    }

    [Fact]
    public void Tapping_the_radio_or_a_shadow_object_toggles_it_and_empty_space_nothing() {
        // The ad counter is static and shared by all tests, so only the change from this value is
        // checked.
        int ads = ADController.shown;
        // The point (1000, 1000) lies outside both 100-unit boxes, so no collider is hit and
        // nothing changes.
        Tap(1000, 1000);
        Assert.Equal(ads, ADController.shown);
        Tap(210, 290);
        Assert.False(progress.IsMusicOn);
        Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
        Tap(200, 300);
        Assert.True(progress.IsMusicOn);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(new[] { "Pause", "Play" }, Find("Radio").GetComponent<AudioSource>().log);
        Light light = Find("Light").GetComponent<Light>();
        Tap(600, 300);
        Assert.Equal(LightShadows.None, light.shadows);
        Assert.False(progress.IsShadowOn);
        Assert.Equal(0, PlayerPrefs.GetInt("Shadow", 1));
        Tap(600, 300);
        Assert.Equal(LightShadows.Hard, light.shadows);
        Assert.True(progress.IsShadowOn);
        Assert.Equal(new[] { "RadioOff", "RadioOn", "ShadowOff", "ShadowOn" }, anim.triggers);
        // Each of the four hits shows one ad and plays one click; the miss did neither.
        Assert.Equal(ads + 4, ADController.shown);
        Assert.Equal(Enumerable.Repeat("click", 4), Find("UI").GetComponent<AudioSource>().log);
    }

    [Fact]
    public void The_render_size_cycles_and_is_kept() {
        GameObject settings = Find("Settings");
        // Each toggle steps the stored index and the screen size, wrapping from 2 back to 0.
        // Reopening then restores index 0 as 960 wide.
        foreach (int i in new[] { 0, 1, 2, 0 }) {
            settings.SendMessage("TogglePixels");
            Assert.Equal(i, PlayerPrefs.GetInt("resolution"));
            Assert.Equal(progress.screenReses[i].x, Screen.width);
            Assert.Equal(progress.screenReses[i].y, Screen.height);
        }
        Open(1920, 1080);
        Assert.Equal(960, Screen.width);
    }

    [Fact]
    public void Social_links_open_for_one_to_four_only() {
        GameObject settings = Find("Settings");
        for (int i = 0; i <= 5; i++) {
            Application.openedURL = null;
            settings.SendMessage("OpenSocialLinks", i);
            Assert.Equal(i >= 1 && i <= 4, Application.openedURL != null);
        }
    }

    [Fact]
    public void Suns_turn_and_bob() {
        Frames(20, 0.1f);
        foreach (Transform sun in Find("Settings").GetComponent<Settings>().suns) {
            // Comparing ToString output rounds both sides to two decimals, which absorbs float
            // drift in the summed rotations.
            Assert.Equal(new Vector3(0, 8.08f, 4.04f).ToString(), sun.eulerAngles.ToString());
            Assert.Equal(Mathf.Sin(0.96f) * 0.05f, sun.localPosition.y, 4);
        }
    }

    [Fact]
    public void The_shop_wobbles_only_while_at_the_shop() {
        GameObject shop = Find("Shop");
        // The first Wobble comes while AtShop is false and plays nothing, so exactly one wobble
        // clip is logged.
        shop.SendMessage("Wobble");
        shop.GetComponent<ShopAnimator>().menuMan.AtShop = true;
        shop.SendMessage("Wobble");
        Assert.Equal(new[] { "wobble" }, Find("UI").GetComponent<AudioSource>().log);
    }

    [Fact]
    public void Loading_a_scene_waits_for_the_animation_and_ignores_repeats_until_hidden() {
        PlayerMaker maker = PlayerMaker.pMaker;
        var loading = Find("Loading").GetComponent<Animator>().triggers;
        maker.LoadScene(1);
        // A second request during loading is ignored: after 0.2 s only one LoadingIn exists and
        // the game is not yet built.
        maker.LoadScene(0);
        Host.Frame(0.2f);
        Assert.Equal(new[] { "LoadingIn" }, loading);
        Assert.DoesNotContain(Host.objects, g => g.name == "GameManager");
        Host.Frame(0.1f);
        // By 0.3 s the game scene has replaced the menu, while PlayerMaker and the same
        // ProgressManager instance survived the load.
        Assert.Contains(Host.objects, g => g.name == "GameManager");
        Assert.DoesNotContain(Host.objects, g => g.name == "Settings");
        Assert.Contains(maker.gameObject, Host.objects);
        Assert.Same(progress, ProgressManager.progress);
        maker.HideLoading();
        Host.Frame(0.1f);
        // This request, one frame after HideLoading, is still ignored; the one after the next
        // frame starts a new LoadingIn.
        maker.LoadScene(0);
        Host.Frame(0.1f);
        Assert.Equal(new[] { "LoadingIn", "LoadingOut" }, loading);
        maker.LoadScene(0);
        Assert.Equal("LoadingIn", loading.Last());
        maker.selectedCarId = 1;
        // The returned car carries the (Clone) suffix that Instantiate adds to Car1's name.
        Assert.Equal("Car1(Clone)", maker.GiveRealCar().name);
        AudioClip clip = new AudioClip { name = "coin" };
        maker.PlayGlobalSound(clip);
        Assert.Equal(new[] { "coin" }, maker.GetComponent<AudioSource>().log);
    }
}
