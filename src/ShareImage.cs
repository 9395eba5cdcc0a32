/*
 * Takes a screenshot, previews it in a RawImage and prepares an Android share intent that carries
 * the image, a message with the stored best distance and a subject. CaptureScreenShot starts the
 * work, ShowScreenShot loads the saved file into the preview a second later, and ShareScreenShot
 * launches the prepared intent through the current activity. The activity and intent fields are
 * the only link between preparing the intent and sharing it.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using System.Collections;

public class ShareImage : MonoBehaviour {

    bool isProcessing;
    public RawImage image;
    string url;
    AndroidJavaObject activity;
    AndroidJavaObject intent;
    string shareText = "I Love #Crossy Brakes by #TelneVex. Beat My HighScore of ";
    string gameLink = "\nDownload now on Play Store at \nhttps://play.google.com/store/apps/details?id=com.TelneVex.CrossyBrakes";
    string subject = "Best Game Ever";
    string imageName = "ScreenGrabCB.jpg";

    public void CaptureScreenShot() {
        // isProcessing stops a second coroutine from starting while one is waiting for the end of
        // the frame.
        if (!isProcessing) {
            StartCoroutine(TakeScreenshot());
        }
    }

    IEnumerator TakeScreenshot() {
        isProcessing = true;
        yield return new WaitForEndOfFrame();
        image.gameObject.SetActive(false);
        ScreenCapture.CaptureScreenshot(imageName);
        url = Application.persistentDataPath + "/" + imageName;
        // The 1 second delay gives the capture time to be written before ShowScreenShot reads the
        // file at url.
        Invoke("ShowScreenShot", 1f);
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + url);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        string highScore = PlayerPrefs.GetInt("longestDist", 0).ToString();
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText + highScore + gameLink);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        intent = intentObject;
        // The flag is cleared before the preview appears, so another capture can start within that
        // 1 second.
        isProcessing = false;
    }

    void ShowScreenShot() {
        byte[] bytes = File.ReadAllBytes(url);
        // LoadImage resizes the texture to the image's own dimensions, so 500×500 is only a
        // starting size.
        Texture2D texture = new Texture2D(500, 500);
        texture.LoadImage(bytes);
        image.texture = texture;
        image.color = Color.white;
        image.gameObject.SetActive(true);
        FxManager.fxMan.GlobalAudioPlayer(FxManager.fxMan.shutter);
        // The first child of the preview is hidden each time a new screenshot is shown.
        image.transform.GetChild(0).gameObject.SetActive(false);
    }

    public void ShareScreenShot() {
        // Requires TakeScreenshot to have completed first; before that activity and intent are null.
        activity.Call("startActivity", intent);
    }
}
