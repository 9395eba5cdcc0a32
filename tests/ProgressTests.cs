/*
 * Tests of ProgressManager covering the render sizes picked for a screen, how finished runs add up
 * in PlayerPrefs, how bought cars, coins and tickets go to the save folder and back, and
 * ShareImage from capture to the Android share intent. Open can be called mid-test to rebuild the
 * scene with the same folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests : Play {
    /// <summary>
    /// A property, not a field, so after Open rebuilds the scene it reads whichever manager the
    /// static holds then.
    /// </summary>
    ProgressManager progress => ProgressManager.progress;

    [Fact]
    public void Render_sizes_are_full_three_quarters_and_half_of_a_screen_no_taller_than_1100() {
        // At height 1100 the sizes are half, three quarters and all of 1280x1100; at 1101 they
        // become the same fractions of 1920x1080.
        foreach (var (height, sizes) in new[] { (1100, "640x550 960x825 1280x1100"), (1101, "960x540 1440x810 1920x1080") }) {
            Open(1280, height);
            Assert.Equal(sizes, string.Join(" ", progress.screenReses.Select(r => $"{r.x}x{r.y}")));
        }
    }

    [Fact]
    public void Runs_add_up_and_only_a_longer_one_is_a_new_best() {
        Game();
        GameObject newBest = GameManager.gameMan.newBest;
        // Two runs total 5+3=8 coins, 100+50=150 distance and 1+2=3 crashes; the best stays 100
        // since 50 is shorter, so newBest shows only for the first run, and each update clears the
        // run counters.
        foreach (var (coins, distance, crashes) in new[] { (5, 100, 1), (3, 50, 2) }) {
            progress.collectedCoins = coins;
            progress.distance = distance;
            progress.crashes = crashes;
            progress.UpdateProgressPrefs();
            Assert.Equal(distance == 100, newBest.activeSelf);
            newBest.SetActive(false);
        }
        Assert.Equal(new[] { 8, 150, 3, 100 }, new[] { "TodaysCoins", "TodaysDistance", "TodaysCrashes", "longestDist" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(0, progress.collectedCoins + progress.distance + progress.crashes);
    }

    [Fact]
    public void Bought_cars_are_saved_and_loaded() {
        CarMenuId[] cars = progress.cars;
        progress.LoadData();
        Assert.False(cars[0].bought);
        cars[1].bought = true;
        progress.SaveData();
        // Cleared in memory so the true seen after loading can only come from the file.
        cars[1].bought = false;
        progress.LoadData();
        Assert.True(cars[0].bought && cars[1].bought);
        // A save listing only one car, as false: after loading, the first car still counts as
        // bought and the second stays unbought.
        File.WriteAllText(dir + "/SaveGame.harambe", "{\"boughtCars\":[false]}");
        cars[1].bought = false;
        progress.LoadData();
        Assert.True(cars[0].bought);
        Assert.False(cars[1].bought);
    }

    [Fact]
    public void Coins_and_tickets_are_saved_and_loaded_into_a_fresh_bank() {
        Bank.myBank.myMoney = 120;
        Bank.myBank.myTickets = 3;
        progress.SaveCoins();
        // Rebuilding gives a bank with no money, while the file written by SaveCoins stays in dir.
        Open(1920, 1080);
        Assert.Equal(0, Bank.myBank.myMoney);
        progress.LoadCoins();
        Assert.Equal(120, Bank.myBank.myMoney);
        Assert.Equal(3, Bank.myBank.myTickets);
    }

    [Fact]
    public void A_screenshot_is_saved_previewed_and_shared_once_at_a_time() {
        PlayerPrefs.SetInt("longestDist", 321);
        Game();
        ShareImage share = Find("Share").GetComponent<ShareImage>();
        GameObject preview = Find("Preview");
        share.CaptureScreenShot();
        share.CaptureScreenShot();
        Host.Frame(0.02f);
        Assert.True(File.Exists(dir + "/ScreenGrabCB.jpg"));
        Assert.Null(preview.GetComponent<UnityEngine.UI.RawImage>().texture);
        Assert.False(preview.activeSelf);
        // Right after the file appears the preview is still hidden with no texture; a second later
        // it shows at screen width, with one shutter sound for both captures.
        Frames(2, 0.5f);
        Assert.True(preview.activeSelf);
        var image = preview.GetComponent<UnityEngine.UI.RawImage>();
        Assert.Equal(Screen.width, image.texture.width);
        Assert.Equal(Color.white, image.color);
        Assert.False(preview.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(new[] { "shutter" }, FxManager.fxMan.GetComponent<AudioSource>().log);

        AndroidJavaClass.currentActivity.calls.Clear();
        share.ShareScreenShot();
        var (method, args) = AndroidJavaClass.currentActivity.calls.Single();
        Assert.Equal("startActivity", method);
        // Each intent call is keyed by method and first argument and mapped to its last argument,
        // so setType's key holds the type itself.
        var intent = ((AndroidJavaObject)args[0]).calls.ToDictionary(c => c.method + " " + c.args[0], c => c.args.Last());
        Assert.Equal("image/jpeg", intent["setType image/jpeg"]);
        Assert.Contains("setAction ACTION_SEND", intent.Keys);
        Assert.Equal("file://" + dir + "/ScreenGrabCB.jpg", ((AndroidJavaObject)intent["putExtra EXTRA_STREAM"]).calls.Single().args[0]);
        Assert.Contains("321", (string)intent["putExtra EXTRA_TEXT"]);
        Assert.Equal("Best Game Ever", intent["putExtra EXTRA_SUBJECT"]);
    }
}
