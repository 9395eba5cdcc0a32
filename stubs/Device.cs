// Stand-in for the Unity engine's device side: screen, memory, pointer, files and saved
// preferences, JSON, screenshots and images, and the bridge to Android's Java classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
    public struct Resolution {
        public int width, height;
    }

    public static class Screen {
        // Set by the host, as the device reports it.
        public static Resolution currentResolution;
        public static int width, height;

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SystemInfo {
        // In megabytes, read from the machine; the host may set it.
        public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }

    // The pointer and its button are set by the host; a press lasts one frame.
    public static class Input {
        public static Vector3 mousePosition;
        public static bool mouseDown;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Application {
        public static string persistentDataPath = ".";
        public static string openedURL;

        public static void OpenURL(string url) => openedURL = url;
    }

    // Ints by key, kept in PlayerPrefs.json in persistentDataPath.
    public static class PlayerPrefs {
        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, int> All() =>
            File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(file)) : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => All().TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value) {
            Dictionary<string, int> all = All();
            all[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(all));
        }
    }

    public static class JsonUtility {
        static JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), fields);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, fields);
    }

    // Writes a blank bitmap of the screen's size: no frame is rendered here.
    public static class ScreenCapture {
        public static void CaptureScreenshot(string filename) {
            int row = (Screen.width * 3 + 3) / 4 * 4;
            var b = new byte[54 + row * Screen.height];
            b[0] = (byte)'B';
            b[1] = (byte)'M';
            BitConverter.TryWriteBytes(b.AsSpan(2), b.Length);
            b[10] = 54;
            b[14] = 40;
            BitConverter.TryWriteBytes(b.AsSpan(18), Screen.width);
            BitConverter.TryWriteBytes(b.AsSpan(22), Screen.height);
            b[26] = 1;
            b[28] = 24;
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), b);
        }
    }

    public class Texture2D : Object {
        public int width, height;

        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
        }

        // Takes the size of a bitmap; other formats are not read.
        public bool LoadImage(byte[] data) {
            if (data.Length < 26 || data[0] != 'B' || data[1] != 'M') return false;
            width = BitConverter.ToInt32(data, 18);
            height = BitConverter.ToInt32(data, 22);
            return true;
        }
    }

    // Records the calls made on it; no Java runs here.
    public class AndroidJavaObject {
        public string className;
        public List<(string method, object[] args)> calls = new List<(string, object[])>();

        public AndroidJavaObject(string className) {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) => calls.Add((methodName, args));

        // The builder calls of android.content.Intent return the intent itself.
        public T Call<T>(string methodName, params object[] args) {
            Call(methodName, args);
            return (T)(object)this;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");

        public AndroidJavaClass(string className) : base(className) {
        }

        // A static string field reads as its own name; UnityPlayer's currentActivity is the one above.
        public T GetStatic<T>(string fieldName) => (T)(fieldName == "currentActivity" ? currentActivity : (object)fieldName);

        public T CallStatic<T>(string methodName, params object[] args) {
            var o = new AndroidJavaObject(className);
            o.Call(methodName, args);
            return (T)(object)o;
        }
    }
}

namespace UnityEngine.UI {
    public class RawImage : Component {
        public Texture2D texture;
        public Color color;
    }
}
