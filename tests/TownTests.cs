/*
 * Checks the town's moving parts: roaming and biting animals with their health pips, cars that
 * knock the goat or are set off by a trigger, walkers on linked waypoint nodes, traffic lights, a
 * tap that spawns a walker, the scene switch, the tutorial scroll, and optimizeLOD switching off
 * far objects by tag. Waits are frame counts, often loops with a cap, so an object that never
 * moves fails its assert instead of hanging the test.
 */
using System;
using UnityEngine;
using Xunit;

public class TownTests : SceneTest
{
    [Fact]
    public void CreaturesRoamChaseAndBiteWithHealthPipsFacingTheCamera()
    {
        Play(3);
        Transform cat = Find("Cat").transform;
        // Waits up to 1800 frames for the cat to leave its exact start point.
        for (int i = 0; i < 1800 && cat.position.Equals(new Vector3(-36, 0, 10)); i++) Frames(1);
        Assert.NotEqual(new Vector3(-36, 0, 10), cat.position);
        BotController dog = Get<BotController>("Dog");
        Reach(dog.gameObject);
        int health = PC.healthCurrent;
        Frames(600);
        Assert.True(PC.healthCurrent < health);
        // The dog's bite prints this text while it drains the goat's health.
        Assert.Contains("ATAKADOG", Printed);

        dog.healthCurrent = 5;
        Frames(1);
        HealthIndicator pips = Get<HealthIndicator>("HealthBar");
        // At health 5 the first three ind pips are on and the last two are off, and indb shows the
        // reverse.
        Assert.Equal(new[] { true, true, true, false, false }, Array.ConvertAll(pips.ind, p => p.activeSelf));
        Assert.Equal(new[] { false, false, false, true, true }, Array.ConvertAll(pips.indb, p => p.activeSelf));
        Vector3 toCamera = (Find("Camera").transform.position - pips.transform.position).normalized;
        // A dot product above 0.999 keeps the bar facing within about 2.6 degrees of the camera
        // direction.
        Assert.True(Vector3.Dot(pips.transform.forward, toCamera) > 0.999f);
    }

    [Fact]
    public void CarsKnockTheGoatTriggerTheirMoveAndDriveToTheirTarget()
    {
        Play(3);
        int health = PC.healthCurrent;
        Vector3 driver = Find("DriverCar").transform.position;
        Reach(Find("Car"));
        Vector3 away = PC.player.transform.position - Find("Car").transform.position;
        Vector3 knock = PC.player.GetComponent<Rigidbody>().velocity;
        // The car throws the goat away from itself faster than 15 units a second and costs 5
        // health.
        Assert.True(knock.magnitude > 15 && Vector3.Dot(knock, away) > 0);
        Assert.Equal(health - 5, PC.healthCurrent);

        float carZ = Find("TriggerCar").transform.position.z;
        Reach(Find("CarTrigger"));
        // Touching CarTrigger moves TriggerCar 1 unit along z, compared to four places.
        Assert.Equal(carZ + 1, Find("TriggerCar").transform.position.z, 4);
        Vector3 target = Find("CarTarget").transform.position;
        // DriverCar must end more than 5 units nearer CarTarget than where it started.
        Assert.True(Vector3.Distance(Find("DriverCar").transform.position, target) < Vector3.Distance(driver, target) - 5);
    }

    [Fact]
    public void WalkersFollowTheLinkedNodesAndTrafficNodesFollowTheirLight()
    {
        Play(3);
        Waypoint node0 = Get<Waypoint>("Node0"), node1 = Get<Waypoint>("Node1");
        Assert.Same(Find("Node1"), node0.possibleNodes[0]);
        Assert.Same(Find("Node2"), node1.possibleNodes[0]);
        AI walker = Get<AI>("Walker1");
        Assert.Same(node0.gameObject, walker.curNode);
        Frames(120);
        // After 120 frames the walker has moved on to Node1 and keeps Node0 as preNode.
        Assert.Same(node1.gameObject, walker.curNode);
        Assert.Same(node0.gameObject, walker.preNode);

        Assert.True(node1.redLight && Get<TrafficLight>("TrafficLight").redLight);
        // The light turns green after 420 frames, but Node1 stays red for a while and clears
        // within 300 more frames.
        Frames(7 * 60);
        Assert.False(Get<TrafficLight>("TrafficLight").redLight);
        Assert.Equal(Color.green, Get<Light>("TrafficLight").color);
        Frames(5 * 60);
        Assert.False(node1.redLight);
    }

    [Fact]
    public void AWalkerThatDoesActionsStopsAtAnActionNodeThenWalksOn()
    {
        Play(3);
        AI walker = Get<AI>("ActionWalker");
        for (int i = 0; i < 600 && walker.curNode != Find("Node3"); i++) Frames(1);
        // The walker stops with speed 0 on reaching Node3, holds still for 150 frames, and walks
        // on at speed 2 within 600 more frames.
        Assert.Equal(0f, walker.speed);
        Vector3 stop = walker.transform.position;
        Frames(150);
        Assert.Equal(stop, walker.transform.position);
        Frames(10 * 60);
        Assert.Equal(2f, walker.speed);
        Assert.NotEqual(stop, walker.transform.position);
    }

    [Fact]
    public void ATapOnTheGroundSpawnsAWalkerAndNextSceneLoadsTheMenu()
    {
        Play(3);
        CameraGUI gui = Get<CameraGUI>("Camera");
        // The counters are 4 and 2 before the tap. A tap at the screen centre spawns a walker
        // named Walker, heading for Node2, and raises y to 3.
        Assert.Equal(new[] { 4, 2 }, new[] { gui.x, gui.y });
        Host.Tap(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        Frames(2);
        Assert.Equal(3, gui.y);
        AI spawned = Get<AI>("Walker");
        Assert.Same(Find("Node2"), spawned.curNode);
        float distance = Vector3.Distance(spawned.transform.position, spawned.curNode.transform.position);
        Frames(60);
        // The spawned walker must get more than 1 unit closer to its node within 60 frames.
        Assert.True(Vector3.Distance(spawned.transform.position, spawned.curNode.transform.position) < distance - 1);

        Host.PressGui("Next Scene");
        Frames(1);
        Assert.NotNull(Find("MenuManager"));
    }

    [Fact]
    public void FarSceneryGoesOffTheTutorialScrollsAwayAndSmallPartsKeepTheirValues()
    {
        Play(1);
        Frames(5);
        // After five frames the far house is off while the near house and the dog stay on.
        Assert.False(Find("gdFarHouse").activeSelf);
        Assert.True(Find("gdHouse").activeSelf && Find("Dog").activeSelf);
        Assert.Equal(Vector3.zero, Find("JoyStick").transform.localPosition);
        Assert.Equal(2, Get<Animator>("TestAnim").GetInteger("switch"));
        // The tutorial stays at y 0 until about 350 frames, then scrolls up and is destroyed
        // within 240 more frames.
        Frames(6 * 60 - 10);
        Assert.Equal(0f, Find("TUTOR1").transform.localPosition.y);
        Frames(60);
        Assert.True(Find("TUTOR1").transform.localPosition.y > 0);
        Frames(4 * 60);
        Assert.Null(Find("TUTOR1"));

        // Each pass loads the menu and builds objects for two of the three tags, leaving the third
        // with none, all 300 units out on x and z. optimizeLOD, with distance 150 and an update
        // every frame, must switch all of them off within two frames.
        string[] tags = { "gd", "dog", "bird" };
        foreach (string missing in tags)
        {
            Host.Load("menu");
            GameObject[] far = Array.ConvertAll(Array.FindAll(tags, t => t != missing), t => new GameObject(t) { tag = t });
            foreach (GameObject g in far) g.transform.position = new Vector3(300, 0, 300);
            optimizeLOD lod = new GameObject("LOD").AddComponent<optimizeLOD>();
            lod.dist = 150;
            lod.iupd = 1;
            lod.on = true;
            Frames(2);
            Assert.All(far, g => Assert.False(g.activeSelf));
        }
    }
}
