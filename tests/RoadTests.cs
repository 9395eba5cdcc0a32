/*
 * Tests of the object pool and the road pieces it serves, in the game scene opened by the
 * constructor. Each pool starts with a set number of inactive clones, hands out the first still
 * inactive one and grows when full unless canGrow is off. Other tests drive single components
 * through SendMessage and Host.Frame.
 */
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
            // Clones carry Unity's "(Clone)" suffix; their count shows each pool is filled to its
            // amount at scene start.
            var made = Host.objects.Where(o => o.name == g.prefab + "(Clone)").ToList();
            Assert.Equal(g.amount, made.Count);
            GameObject first = g.get();
            Assert.Contains(first, made);
            Assert.False(first.activeSelf);
            // While the handed-out copy stays inactive the getter returns it again; only
            // activating it moves the getter on.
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
        // With every pooled copy active a new clone is added, and unlike pooled copies it comes
        // back already active.
        GameObject grown = pool.Get_Land_100();
        Assert.Equal("Land_100(Clone)", grown.name);
        Assert.True(grown.activeInHierarchy);
        pool.canGrow = false;
        Assert.Null(pool.Get_Land_100());
    }

    [Fact]
    public void Random_cars_are_switched_on_in_turn_and_given_copies_are_always_new() {
        // GetRandomCar returns the cars in list order, switching each on, and null once none is
        // left inactive.
        foreach (GameObject car in pool.cars) {
            Assert.Same(car, pool.GetRandomCar());
            Assert.True(car.activeSelf);
        }
        Assert.Null(pool.GetRandomCar());
        // Two calls give two different animals, and an obstacle is a BrokenCar clone.
        Assert.NotSame(pool.GiveRandomAnimal(), pool.GiveRandomAnimal());
        Assert.Equal("BrokenCar(Clone)", pool.GiveRandomObstacle().name);
    }

    [Fact]
    public void Physics_objects_far_behind_the_player_are_switched_off_each_second() {
        GameObject cone = Find("Cone");
        GameObject coin = Find("Coin");
        // The coin is added beside the already watched cone; the first half-second changes
        // nothing, after the second the cone at z -11 is switched off and the coin at -9 kept.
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
        // Activating the segment switches on exactly one of its child NPCs; deactivating it
        // switches them all off.
        GameObject[] npcs = land.GetComponent<NPCSpawner>().npcs;
        Assert.All(npcs, n => Assert.Same(land.transform, n.transform.parent));
        Assert.Single(npcs, n => n.activeSelf);
        land.SetActive(false);
        Assert.DoesNotContain(npcs, n => n.activeSelf);
    }

    [Fact]
    public void A_near_miss_shows_the_emoji_and_whip_after_the_car_has_passed_unless_it_crashed() {
        GameObject near = Find("NearMiss");
        CarController controller = GameManager.gameMan.player.GetComponent<CarBody>().controller;
        Collider traffic = pool.GetRandomCar().GetComponent<Collider>();
        Collider tagged = new GameObject { tag = "TrafficCar" }.AddComponent<Collider>();
        var sound = FxManager.fxMan.GetComponent<AudioSource>().log;
        var emoji = near.GetComponent<Animator>().triggers;
        // Three passes: no crash, player dead, DontDie set. Each enter sounds the horn and nothing
        // follows within 0.2s of exit; only the crash-free pass then gets whip and ShowEmoji.
        foreach (Action crash in new Action[] { () => { }, () => controller.IsAlive = false, () => controller.DontDie = true }) {
            near.SendMessage("OnTriggerEnter", traffic);
            Assert.Equal("horn", sound.Last());
            near.SendMessage("OnTriggerExit", traffic);
            Host.Frame(0.2f);
            Assert.Equal("horn", sound.Last());
            crash();
            Host.Frame(0.2f);
        }
        Assert.Equal(new[] { "ShowEmoji" }, emoji);
        Assert.Equal(new[] { "horn", "whip", "horn", "horn" }, sound);
        // Flags restored so the last pass differs only in its collider: a new TrafficCar-tagged
        // object the pool did not supply gets no emoji or whip.
        controller.IsAlive = true;
        controller.DontDie = false;
        near.SendMessage("OnTriggerEnter", tagged);
        near.SendMessage("OnTriggerExit", tagged);
        Host.Frame(0.5f);
        Assert.Single(emoji);
        Assert.Equal("horn", sound.Last());
    }

    [Fact]
    public void A_prop_hit_by_the_player_jumps_away_with_a_sound_and_dust() {
        GameObject cone = Find("Cone");
        Rigidbody body = cone.GetComponent<Rigidbody>();
        // The player hitting at (1,2,30) nudges the cone up and forward within small ranges, plays
        // thud and puts the dust at the contact point.
        var hit = new Collision { gameObject = GameManager.gameMan.player.gameObject, contacts = new[] { new ContactPoint { point = new Vector3(1, 2, 30) } } };
        cone.SendMessage("OnCollisionEnter", hit);
        Assert.InRange(body.velocity.x, -0.2f, 0.2f);
        Assert.InRange(body.velocity.y, 0f, 0.25f);
        Assert.InRange(body.velocity.z, 0f, 0.33f);
        Assert.Equal(new[] { "thud" }, cone.GetComponent<AudioSource>().log);
        Assert.Equal(1, FxManager.fxMan.dustPs.plays);
        Assert.Equal(hit.contacts[0].point, FxManager.fxMan.dustPs.transform.position);
        Vector3 before = body.velocity;
        // With hit cleared, a contact from the Star leaves velocity and sound unchanged but still
        // plays dust.
        cone.GetComponent<PhysicsObject>().hit = null;
        hit.gameObject = Find("Star");
        cone.SendMessage("OnCollisionEnter", hit);
        Assert.Equal(before, body.velocity);
        Assert.Single(cone.GetComponent<AudioSource>().log);
        Assert.Equal(2, FxManager.fxMan.dustPs.plays);
    }

    [Fact]
    public void A_coin_spins_pulses_and_flies_to_the_player_only_when_near_with_the_magnet_on() {
        Transform coin = Find("Coin").transform;
        float spin = coin.eulerAngles.y, low = 1, high = 0;
        // 40 frames of 0.05s make 2s, in which the coin turns 40 degrees (20 per second) and its
        // scale swings between about 0.61 and 1.
        for (int i = 0; i < 40; i++) {
            Host.Frame(0.05f);
            low = Math.Min(low, coin.localScale.x);
            high = Math.Max(high, coin.localScale.x);
        }
        Assert.Equal(40, coin.eulerAngles.y - spin, 2);
        Assert.InRange(low, 0.6f, 0.62f);
        Assert.InRange(high, 0.98f, 1f);
        GameManager.gameMan.coinMagnet = true;
        Host.Frame(0.1f);
        // At z 20 the magnet leaves the coin still; moved to z 4.9 it covers 2.5 units in one 0.1s
        // frame.
        Assert.Equal(20, coin.position.z);
        coin.position = new Vector3(0, 1, 4.9f);
        Host.Frame(0.1f);
        Assert.Equal(2.4f, coin.position.z, 3);
    }

    [Fact]
    public void A_pickup_touched_by_the_car_spins_faster_until_enabled_again() {
        GameObject star = Find("Star");
        Pickup pickup = star.GetComponent<Pickup>();
        // The NearMiss collider leaves the spin at 20; only the car's Body raises it to 100, and
        // re-enabling resets it.
        star.SendMessage("OnTriggerEnter", Find("NearMiss").GetComponent<Collider>());
        Assert.Equal(20, pickup.rotSpeed);
        star.SendMessage("OnTriggerEnter", Find("Body").GetComponent<Collider>());
        Assert.Equal(100, pickup.rotSpeed);
        star.SetActive(false);
        star.SetActive(true);
        Assert.Equal(20, pickup.rotSpeed);
    }

    [Fact]
    public void A_rocket_flies_to_its_target_and_blows_up_on_contact() {
        GameObject rocket = Find("Rocket");
        rocket.GetComponent<Rocket>().SetTarget(new Vector3(0, 10, 0), 50);
        Host.Frame(1);
        // After one second the rocket is near z 150; five more seconds bring it to height 10
        // within 1.5 of the target's x and z.
        Assert.Equal(150, rocket.transform.position.z, 0);
        Frames(5, 1);
        Vector3 at = rocket.transform.position;
        Assert.Equal(10, at.y);
        Assert.InRange(Math.Sqrt(at.x * at.x + at.z * at.z), 0, 1.5);
        // Any collision places the bomb effect at the rocket, plays it once and switches the
        // rocket off.
        rocket.SendMessage("OnCollisionEnter", new Collision());
        Assert.Equal(at, FxManager.fxMan.bombFx.transform.position);
        Assert.Equal(1, FxManager.fxMan.bombFx.plays);
        Assert.False(rocket.activeSelf);
    }
}
