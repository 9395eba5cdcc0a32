using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh: the menu scene loaded and one frame run, its files in a new folder.
/// </summary>
public abstract class Play {
    protected string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    protected Play() {
        SystemInfo.systemMemorySize = 8000;
        Open(1920, 1080);
    }

    protected void Open(int width, int height) {
        Screen.currentResolution = new Resolution { width = width, height = height };
        Scenes.Open(dir);
        Host.Frame(0.02f);
    }

    // The menu's play button.
    protected static void Game() {
        PlayerMaker.pMaker.LoadScene(1);
        Host.Frame(0.3f);
        Host.Frame(0.02f);
    }

    protected static GameObject Find(string name) {
        return Host.objects.First(g => g.name == name);
    }

    protected static void Frames(int n, float dt) {
        for (int i = 0; i < n; i++) {
            Host.Frame(dt);
        }
    }
}
