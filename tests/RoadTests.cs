using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests : Play {
    MyPoolOld pool;

    public RoadTests() {
        Game();
        pool = MyPoolOld.poolOld;
    }

    [Fact]
    public void Each_getter_hands_out_an_inactive_copy_of_its_own_prefab_until_it_is_activated() {
        var getters = new (Func<GameObject> get, string prefab, int amount)[] {
            (pool.Get_Land_100, "Land_100", pool.landPoolAmount), (pool.Get_Land_50, "Land_50", pool.landPoolAmount),
            (pool.Get_Land_50_Double, "Land_50_Double", pool.landPoolAmount), (pool.Get_Land_50_Train, "Land_50_Train", pool.landPoolAmount),
            (pool.Get_Land_50_BrokenTr, "Land_50_BrokenTrain", pool.landPoolAmount), (pool.Get_Land_50_Broken, "Land_50_Broken", pool.landPoolAmount),
            (pool.GetChicken, "Chicken", pool.animalPoolAmount), (pool.GetObstacle, "BrokenCar", pool.obsPoolAmount) };
        foreach (var g in getters) {
            var made = Host.objects.Where(o => o.name == g.prefab + "(Clone)").ToList();
            Assert.Equal(g.amount, made.Count);
            GameObject first = g.get();
            Assert.Contains(first, made);
            Assert.False(first.activeSelf);
            Assert.Same(first, g.get());
            first.SetActive(true);
            Assert.NotSame(first, g.get());
        }
    }

    [Fact]
    public void A_full_pool_grows_only_when_allowed() {
        for (int i = 0; i < pool.landPoolAmount; i++) {
            pool.Get_Land_100().SetActive(true);
        }
        GameObject grown = pool.Get_Land_100();
        Assert.Equal("Land_100(Clone)", grown.name);
        Assert.True(grown.activeInHierarchy);
        pool.canGrow = false;
        Assert.Null(pool.Get_Land_100());
    }

    [Fact]
    public void Random_cars_are_switched_on_in_turn_and_given_copies_are_always_new() {
        foreach (GameObject car in pool.cars) {
            Assert.Same(car, pool.GetRandomCar());
            Assert.True(car.activeSelf);
        }
        Assert.Null(pool.GetRandomCar());
        Assert.NotSame(pool.GiveRandomAnimal(), pool.GiveRandomAnimal());
        Assert.Equal("BrokenCar(Clone)", pool.GiveRandomObstacle().name);
    }

    [Fact]
    public void Physics_objects_far_behind_the_player_are_switched_off_each_second() {
        GameObject cone = Find("Cone");
        GameObject coin = Find("Coin");
        pool.physicsObjects.Add(coin);
        cone.transform.position = new Vector3(0, 0, -11);
        coin.transform.position = new Vector3(0, 0, -9);
        Host.Frame(0.5f);
        Assert.True(cone.activeSelf);
        Host.Frame(0.5f);
        Assert.False(cone.activeSelf);
        Assert.True(coin.activeSelf);
    }

    [Fact]
    public void A_road_segment_turns_one_npc_on_and_the_same_off() {
        GameObject land = pool.Get_Land_50();
        land.SetActive(true);
        GameObject[] npcs = land.GetComponent<NPCSpawner>().npcs;
        Assert.All(npcs, n => Assert.Same(land.transform, n.transform.parent));
        Assert.Single(npcs, n => n.activeSelf);
        land.SetActive(false);
        Assert.DoesNotContain(npcs, n => n.activeSelf);
    }
}
