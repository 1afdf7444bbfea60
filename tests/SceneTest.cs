using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts afresh on the example program's scenes and steps frames through the stand-in,
/// pressing what a user presses.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();

    protected SceneTest()
    {
        Host.Reset(1);
        Scenes.Register();
        Console.SetOut(printed);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Printed);
    }

    protected string Printed { get { return printed.ToString(); } }

    protected static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Host.Step();
    }

    protected static GameObject Find(string name) { return Host.FindAny(name); }

    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    protected static GameManager GM { get { return Get<GameManager>("GameManager"); } }

    protected static PlayerController PC { get { return Get<PlayerController>("GameManager"); } }

    /// <summary>The "game" scene on a saved level, as after the menu's LoadLevel; level 1 is set playing.</summary>
    protected static void Play(int level)
    {
        PlayerPrefs.SetInt("LevelCurrent", level);
        Host.Load("game");
        if (level == 1) GM.ChangeState("Play");
        Host.Step();
    }

    /// <summary>Steers the goat with the joystick until it touches the target, then lets go.</summary>
    protected static void Reach(GameObject target)
    {
        for (int i = 0; i < 1200 && PC.PTC.colobj != target; i++)
        {
            Transform p = PC.player.transform;
            Vector3 d = target.transform.position - p.position, f = p.forward;
            double turn = (Math.Atan2(d.x, d.z) - Math.Atan2(f.x, f.z)) * 180 / Math.PI;
            turn = (turn + 540) % 360 - 180;
            GM.SetJoy(new Vector2(Mathf.Clamp((float)turn / (PC.turnSpeed * 2), -1, 1), Math.Abs(turn) < 30 ? 1 : 0));
            Host.Step();
        }
        GM.SetJoy(new Vector2(0, 0));
        Assert.True(PC.PTC.colobj == target, "the goat did not reach " + target.name);
    }
}
