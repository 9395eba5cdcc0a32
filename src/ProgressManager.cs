/*
 * Holds run statistics and settings flags in one object that survives scene loads and is reached
 * through progress. At the end of a run, UpdateProgressPrefs adds the run's coins, distance and
 * crashes to stored daily totals, checks the best distance and zeroes the counters. Owned cars and
 * the coin and ticket counts are written to and read from JSON files in the persistent data
 * folder. Start computes three screen resolutions that Settings chooses from.
 */
using System.IO;
using UnityEngine;

public class ProgressManager : MonoBehaviour {
    public static ProgressManager progress;
    public int collectedCoins;
    public int distance;
    public int crashes;
    public bool IsMusicOn;
    public bool IsShadowOn;
    public bool showMenuAd;
    public bool loggedIn;
    public CarMenuId[] cars;
    public Vector2[] screenReses;

    private void Awake() {
        DontDestroyOnLoad(this);
        progress = this;
    }
    // Start is called before the first frame update
    void Start() {
        Resolution currentRes = Screen.currentResolution;
        // Heights above 1100 are replaced by 1920×1080. A 2560×1440 screen therefore gives [2] =
        // 1920×1080, [1] = 1440×810 (three quarters) and [0] = 960×540 (half).
        if(currentRes.height > 1100) {
            currentRes.width = 1920;
            currentRes.height = 1080;
        }
        screenReses = new Vector2[3];
        screenReses[2] = new Vector2(currentRes.width, currentRes.height);
        screenReses[1] = (screenReses[2] / 4f) * 3f;
        screenReses[0] = screenReses[2] / 2f;
    }

    public void UpdateProgressPrefs() {

        int todaysCoins = PlayerPrefs.GetInt("TodaysCoins");
        todaysCoins += collectedCoins;
        PlayerPrefs.SetInt("TodaysCoins", todaysCoins);

        int distanceToday = PlayerPrefs.GetInt("TodaysDistance");
        distanceToday += distance;
        PlayerPrefs.SetInt("TodaysDistance", distanceToday);

        int crashToday = PlayerPrefs.GetInt("TodaysCrashes");
        crashToday += crashes;
        PlayerPrefs.SetInt("TodaysCrashes", crashToday);

        // Only a strictly larger distance counts: with longestDist at 120, a run of 150 saves 150
        // and shows newBest, while a run of 120 changes nothing.
        int bestDist = PlayerPrefs.GetInt("longestDist", 0);
        if (bestDist < distance) {
            PlayerPrefs.SetInt("longestDist", distance);
            GameManager.gameMan.newBest.gameObject.SetActive(true);
        }

        // Zeroing here means a second call without a new run adds nothing more to the daily
        // totals.
        collectedCoins = 0;
        distance = 0;
        crashes = 0;
    }

    public void SaveData() {
        Harambe data = new Harambe();
        // A new Harambe starts with an empty array, so any non-empty cars list gets a fresh array
        // of matching length.
        if(data.boughtCars.Length < cars.Length) {
            data.boughtCars = new bool[cars.Length];
        }
        for (int i = 0; i < cars.Length; i++) {
            data.boughtCars[i] = cars[i].bought;
        }

        File.WriteAllText(Application.persistentDataPath + "/SaveGame.harambe", JsonUtility.ToJson(data));
    }

    public void LoadData() {
        if (File.Exists(Application.persistentDataPath + "/SaveGame.harambe")) {
            Harambe data = JsonUtility.FromJson<Harambe>(File.ReadAllText(Application.persistentDataPath + "/SaveGame.harambe"));
            int loadedLength;
            // Only the shorter length is copied: with 3 saved flags and 5 cars, cars 3 and 4 keep
            // their current bought values.
            if (data.boughtCars.Length < cars.Length) {
                loadedLength = data.boughtCars.Length;
            } else {
                loadedLength = cars.Length;
            }
            for (int i = 0; i < loadedLength; i++) {
                if (data.boughtCars != null) {
                    cars[i].bought = data.boughtCars[i];
                } else {
                    cars[i].bought = false;
                }

            }
            // After every load from file the first car counts as owned, whatever was saved.
            cars[0].bought = true;
        }
    }

    public void SaveCoins() {
        RichPepe data = new RichPepe();
        data.totalCoins = Bank.myBank.myMoney;
        data.tickets = Bank.myBank.myTickets;
        File.WriteAllText(Application.persistentDataPath + "/Coins.pepe", JsonUtility.ToJson(data));
    }

    public void LoadCoins() {
        // Without the file, Bank keeps its current money and tickets.
        if (File.Exists(Application.persistentDataPath + "/Coins.pepe")) {
            RichPepe data = JsonUtility.FromJson<RichPepe>(File.ReadAllText(Application.persistentDataPath + "/Coins.pepe"));
            Bank.myBank.myMoney = data.totalCoins;
            Bank.myBank.myTickets = data.tickets;
        }
    }
}
[System.Serializable]
public class RichPepe{
    public int totalCoins;
    public int tickets;
}

[System.Serializable]
public class Harambe {
    public bool[] boughtCars = new bool[0];
}
