/*
 * Drives the game through the same typed commands a player gives, reading the outcome from Game's
 * static fields and the engine's static state. Play reloads scene 0 first, which marks every
 * object left by an earlier test gone; Printed swaps the console writer to catch sound and
 * animator lines; Body drops extra moving boxes into the live scene. Held keys and waits last S /
 * 0.02 frames.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests of this one class run one after another.
public class GameTests
{
    static Vector3 At => Game.Cell.transform.position;
    static CellStats Stats => Game.Cell.GetComponent<CellStats>();
    static bool Moving => Game.Cell.GetComponent<PowerCellMovement>().Ismoving;
    static int Units => Game.Meter.GetComponentsInChildren<Image>().Count(i => i.enabled);

    static void Play(params string[] commands)
    {
        Game.Load();
        foreach (var command in commands) Game.Do(command);
    }

    /// <summary>
    /// The writer is restored in finally, so a failing act does not leave later output captured.
    /// </summary>
    static string Printed(Action act)
    {
        var before = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { act(); } finally { Console.SetOut(before); }
        return text.ToString();
    }

    // An object that moves through triggers: a box with a body, at x, z.
    static GameObject Body(string name, float x, float z)
    {
        var body = new GameObject(name);
        body.transform.position = new Vector3(x, 0, z);
        body.AddComponent<Rigidbody>();
        body.AddComponent<Collider>();
        return body;
    }

    static float Travel(string command)
    {
        float z = At.z;
        Game.Do(command);
        return At.z - z;
    }

    [Fact]
    public void StartHidesTheMenuDrivesTheCellAndPlays()
    {
        string printed = Printed(() => Play("start"));
        Assert.False(Game.MainMenu.activeSelf);
        Assert.True(Moving);
        Assert.Contains("sound: power_up_on_start_line", printed);
        Assert.Contains("Run Sequence", Game.Title.GetComponent<Animator>().Triggers);
    }

    [Fact]
    public void QuitRequestsTheEnd()
    {
        Play("quit");
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void IntroSweepEndsBehindTheCellThenFollows()
    {
        // A wait on the menu first: the sweep still starts from the top.
        Play("wait 5", "start", "wait 1");
        Assert.True(Game.Camera.GetComponent<CameraMove>().enabled);
        Game.Do("wait 4");
        Assert.False(Game.Camera.GetComponent<CameraMove>().enabled);
        Assert.True(Game.Camera.GetComponent<Follow>().enabled);
        Assert.True(At.z > 10);
        var offset = Game.Camera.transform.position - At;
        // The expected offset equals the BehindCell pose, since the cell started at the origin.
        Assert.Equal((0, 3, -8), (Math.Round(offset.x, 2), Math.Round(offset.y, 2), Math.Round(offset.z, 2)));
    }

    [Fact]
    public void SteeringMovesSidewaysAtConstantForwardSpeed()
    {
        Play("start", "wait 5");
        float x = At.x;
        // left 0.2 is 10 frames: 4 along z is 20 units a second forward while x shifts 3; right
        // 0.4 is 20 frames and doubles both.
        Assert.Equal(4, Travel("left 0.2"), 2);
        Assert.Equal(x - 3, At.x, 2);
        Assert.Equal(8, Travel("right 0.4"), 2);
        Assert.Equal(x + 3, At.x, 2);
    }

    [Fact]
    public void ChargerSlowsTheCellAndTakesTwenty()
    {
        // After 6.2 s the cell is inside the charger at z 40; one drain takes 100 to 80, which
        // shows as 4 of 5 units.
        Play("start", "wait 5", "wait 1.2");
        Assert.Equal(80, Stats.Energy);
        Assert.Equal(4, Units);
        // A crate and a second, parked cell come in while the first cell is inside.
        Body("Crate", -5, 40);
        var second = Body("SecondCell", 5, 40);
        second.AddComponent<PowerCellMovement>().Ismoving = false;
        second.AddComponent<CellStats>().GM = Game.GM;
        // 0.5 in 0.2 s inside the charger against 4 after leaving it: the zone slows the cell
        // eightfold.
        Assert.Equal(0.5, Travel("wait 0.2"), 2);
        Game.Do("wait 1");
        Assert.Equal(80, Stats.Energy);
        Assert.Equal(4, Travel("wait 0.2"), 2);
        // The crate has no CellStats; the parked second cell inside the zone loses 40 while the
        // first stays at 80.
        Assert.Equal(60, second.GetComponent<CellStats>().Energy);
    }

    [Fact]
    public void RunningOutOfEnergyInTheLongChargerEndsPlay()
    {
        // right 0.2 moves x by 3, into the long charger's span; energy then falls 20 a second, and
        // at 0 the game-over banner shows and the cell stops.
        Play("start", "wait 5", "right 0.2", "wait 5.5");
        Assert.Equal(60, Stats.Energy);
        Game.Do("wait 1");
        Assert.Equal(40, Stats.Energy);
        Game.Do("wait 1");
        Assert.Equal((20, 1, false), (Stats.Energy, Units, Game.GameOverBanner.activeSelf));
        Game.Do("wait 1");
        Assert.Equal((0, 0, true, false), (Stats.Energy, Units, Game.GameOverBanner.activeSelf, Moving));
        // Out of the charger and back in within a second: one drain goes on, not two.
        Play("start", "wait 5", "right 0.2", "wait 5.5", "left 0.84", "right 0.1");
        Assert.Equal(20, Stats.Energy);
        Game.Do("wait 1");
        Assert.Equal(0, Stats.Energy);
    }

    [Fact]
    public void PuddleEmptiesTheCellAndEndsPlay()
    {
        Play("start");
        // The crate stands in the puddle at z 80, on the cell's path, before the cell arrives.
        Body("Crate", 0, 80);
        Game.Do("wait 10");
        Assert.Equal((0, true, false), (Stats.Energy, Game.GameOverBanner.activeSelf, Moving));
    }

    [Fact]
    public void EndZoneWinsAndSweepsTheCamera()
    {
        // left 0.2 moves x to -3, clear of the long charger, on the way to the end zone at z 160.
        Play("start", "wait 5", "left 0.2", "wait 9");
        var end = UnityEngine.Object.FindObjectOfType<EndZone>();
        Assert.True(Game.WinBanner.activeSelf);
        Assert.False(Moving);
        Assert.Contains("Won Game", end.CannisterAnim.Triggers);
        Game.Do("wait 5");
        var pose = end.GetComponent<CameraMoveEnd>().EndPos.position;
        Assert.True(Vector3.Distance(Game.Camera.transform.position, pose) < 0.1f);
    }

    [Fact]
    public void RestartBuildsAFreshLevel()
    {
        // wait 10 takes the cell on x 0 into the puddle, which shows the game-over banner, so the
        // restart click is accepted.
        Play("start", "wait 10", "restart", "wait 0.1");
        Assert.True(Game.MainMenu.activeSelf);
        Assert.Equal((100, 5, 0), (Stats.Energy, Units, At.z));
    }

    [Fact]
    public void SoundPlayerIgnoresUnknownNamesAndDropsWhenEveryVoiceIsBusy()
    {
        Play("wait 0.1");
        string printed = Printed(() =>
        {
            SoundEffectOrchestrator.PlaySound("no_such_sound");
            for (int i = 0; i < 3; i++) SoundEffectOrchestrator.PlaySound("power_up_on_start_line");
        });
        // The unknown name prints nothing, and of three plays at once only two print, one per
        // voice set in Build.
        Assert.Equal(2, Regex.Matches(printed, "sound: ").Count);
    }
}
