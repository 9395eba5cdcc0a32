/*
 * Runs the program headless: opens the menu on a 2560×1440 device, prints the restored settings,
 * asks PlayerMaker for the game scene and advances frames. It then prints the player car, each
 * group of pooled copies and a road piece taken from the pool.
 */
using System;
using System.Linq;
using UnityEngine;

// The engine's part: the device's screen, the menu scene, then the play button and the game scene.
Screen.currentResolution = new Resolution { width = 2560, height = 1440 };
Scenes.Open(args.Length > 0 ? args[0] : "save");
Host.Frame(0.02f);
ProgressManager progress = ProgressManager.progress;
Console.WriteLine($"menu: music {(progress.IsMusicOn ? "on" : "off")}, shadows {(progress.IsShadowOn ? "on" : "off")}, "
    + $"render size {Screen.width}x{Screen.height} of {string.Join(", ", progress.screenReses.Select(r => $"{r.x}x{r.y}"))}");

PlayerMaker.pMaker.LoadScene(1);
// The game scene appears only after the loading delay, between 0.2 and 0.3 s in the tests, so one
// second of frames leaves ample time.
for (int i = 0; i < 50; i++) {
    Host.Frame(0.02f);
}
GameObject car = GameManager.gameMan.player.gameObject;
Console.WriteLine($"game: player car {car.name} at {car.transform.position}, tagged {car.tag}");
foreach (var pool in Host.objects.Where(g => g.name.EndsWith("(Clone)") && g != car).GroupBy(g => g.name)) {
    Console.WriteLine($"pool: {pool.Count()} x {pool.Key}, {pool.Count(g => !g.activeSelf)} inactive");
}
GameObject land = MyPoolOld.poolOld.Get_Land_100();
land.SetActive(true);
Console.WriteLine($"road: {land.name} placed with {land.GetComponent<NPCSpawner>().npcs.Count(n => n.activeSelf)} NPC on, "
    + $"traffic car {MyPoolOld.poolOld.GetRandomCar().name} on the road");
