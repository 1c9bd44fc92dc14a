/*
 * Tests the program end to end by feeding it a script of typed commands and reading back its
 * printed report. Play runs the whole script through Program.Run and cuts the output into blocks.
 * Shoot and Buttons expand shots into several commands each, and Field and Rotation pull single
 * values out of a block. The tests then check those blocks by index, so every assertion depends on
 * how many commands come before it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Drives the example as a user types to it. The engine state is static, so these run one at a time.
public class GameTests
{
    // Block 0 is the opening screen; block i is what command i printed.
    static string[] Play(params string[] commands)
    {
        // Output is only inspected after Run returns, so each test sees the complete transcript at
        // once.
        var output = new StringWriter();
        Program.Run(new StringReader(string.Join("\n", commands)), output);
        // Blocks are separated by blank lines, and empty pieces are dropped.
        return output.ToString().Split("\n\n", StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Each target adds three commands and therefore three blocks: aim, Fire1, then a
    /// quarter-second wait. For Play(["Scene2", .. Shoot("Button1")]), block 3 is the Fire1 result
    /// and block 4 is the wait.
    /// </summary>
    static string[] Shoot(params string[] targets) => targets.SelectMany(t => new[] { "aim " + t, "Fire1", "wait 0.25" }).ToArray();

    /// <summary>
    /// Buttons(3) shoots Button1, Button2 and Button3 in that order.
    /// </summary>
    static string[] Buttons(int count) => Shoot(Enumerable.Range(1, count).Select(i => "Button" + i).ToArray());

    /// <summary>
    /// The value after the field name is either a whole parenthesised tuple or a bare number. For
    /// example, "position (7.00, 1.60, 0.00)" gives "(7.00, 1.60, 0.00)". A missing field gives an
    /// empty string.
    /// </summary>
    static string Field(string block, string field) => Regex.Match(block, field + @" (\(.*?\)|[\d.-]+)").Groups[1].Value;

    /// <summary>
    /// The invariant culture makes "0.574" parse the same way on machines whose locale uses a
    /// decimal comma.
    /// </summary>
    static float[] Rotation(string block) => Field(block, "rotation").Trim('(', ')').Split(", ").Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    [Fact]
    public void ShotDrawsTheLaserToTheHitOrFullRangeAndPushesTheBody()
    {
        // Block 4 is the first "show Gun", block 6 is "show Box" after a second, and block 10 is
        // the second "show Gun", taken after aiming at RotateY.
        var o = Play("Scene2", "aim Box", "Fire1", "show Gun", "wait 1", "show Box", "aim RotateY", "wait 0.25", "Fire1", "show Gun");
        Assert.Contains("laser on from (0.30, 1.40, 0.90) to (4.50, 1.60, 0.00)", o[4]);
        Assert.Contains("Box: active, position (7.00, 1.60, 0.00)", o[6]);
        Assert.Contains("laser on from (0.30, 1.40, 0.90) to (0.00, 34.63, 37.54)", o[10]);
    }

    [Fact]
    public void ButtonsTurnGreenAndCompletingThemOpensTheLevel()
    {
        // After 6 shots (18 commands), o[^3] is "show Button1", o[^2] is "show Fence" and o[^1] is
        // "go Door". Block 3 is the first Fire1.
        var o = Play(["Scene2", .. Buttons(6), "show Button1", "show Fence", "go Door"]);
        Assert.Contains("ButtonsText: Turn all buttons ON: 1/6", o[3]);
        Assert.Contains("ButtonsText: Turn all buttons ON: 6/6", o[^1]);
        Assert.Contains("colour RGBA(0.000, 255.000, 0.000", o[^3]);
        Assert.Equal("(0.00, 0.76, -8.00)", Field(o[^2], "position"));
        Assert.Contains("ObjectivePrompt", o[^1]);
        Assert.Contains("NextRoomPrompt", o[^1]);
        Assert.DoesNotContain("Timer:", o[^1]);
    }

    [Fact]
    public void PracticeTargetMovesAndScoresEachHit()
    {
        var o = Play(["Scene2", .. Shoot("PracticeTarget", "PracticeTarget"), "show PracticeTarget"]);
        Assert.Contains("PracticeScore: Score: 2", o[^1]);
        Assert.StartsWith("(-5.10,", Field(o[^1], "position"));
    }

    [Fact]
    public void ThreeHitsDisableTheShootableBox()
    {
        var o = Play("Scene2", "aim Box", "Fire1", "wait 0.25", "Fire1", "wait 0.25", "show Box", "Fire1", "show Box");
        Assert.Contains("Box: active", o[7]);
        Assert.Contains("Box: inactive", o[9]);
    }

    [Fact]
    public void LevelTimerTurnsYellowThenRedAndRestartsTheLevel()
    {
        // Block 6 is the first timer read after 4.2 seconds, block 8 is after another 5.6 seconds,
        // and block 9 is what the final 3-second wait printed.
        var o = Play(["Scene2", .. Shoot("Button1"), "wait 4.2", "show Timer", "wait 5.6", "show Timer", "wait 3"]);
        Assert.Contains("Time Left: 5.52, colour RGBA(1.000, 0.920, 0.016", o[6]);
        Assert.Contains("Time Left: 0.00, colour RGBA(1.000, 0.000, 0.000", o[8]);
        Assert.Contains("Timer: Time Left: 9.9", o[9]);
        Assert.Contains("Turn all buttons ON: 0/6", o[9]);
    }

    [Fact]
    public void DoorPromptsAndUseLeadsToTheNextScene()
    {
        // Blocks 2, 3, 4, 5 and 6 are the first door visit, the box visit, the second door visit,
        // Use, and the door in the new scene.
        var o = Play("Scene1", "go Door", "go Box", "go Door", "Use", "go Door");
        Assert.Contains("NextRoomPrompt", o[2]);
        Assert.DoesNotContain("NoPassagePrompt", o[2]);
        Assert.DoesNotContain("Prompt", o[3]);
        Assert.Contains("scene: level1", o[5]);
        Assert.Contains("NoPassagePrompt", o[6]);
        Assert.DoesNotContain("NextRoomPrompt", o[6]);
    }

    [Fact]
    public void PlatformsMoveAndCarryThePlayerUntilHeLeaves()
    {
        foreach (var platform in new[] { "PlatformX", "PlatformZ" })
        {
            // Block 3 is the platform before the wait and block 5 is after it. Block 6 is the
            // player standing on it, and block 9 is the player after walking to the door.
            var o = Play("Scene1", "go " + platform, "show " + platform, "wait 3", "show " + platform, "show Player", "go Door", "wait 1", "show Player");
            Assert.NotEqual(Field(o[3], "position"), Field(o[5], "position"));
            Assert.Equal(Field(o[5], "position"), Field(o[6], "position"));
            Assert.Equal("(0.00, 1.00, -10.00)", Field(o[9], "position"));
        }
    }

    [Fact]
    public void RotatingTargetsRockOrSpin()
    {
        // Blocks 1 to 3 come from the fixed prefix, so block 3 is RotateY after one second. Twelve
        // further rounds sample RotateX and RotateZ every 0.3 seconds.
        var commands = new[] { "Scene1", "wait 1", "show RotateY" }.Concat(Enumerable.Repeat(new[] { "wait 0.3", "show RotateX", "show RotateZ" }, 12).SelectMany(c => c));
        var o = Play(commands.ToArray());
        Assert.Equal("(0.000, 0.574, 0.000, 0.819)", Field(o[3], "rotation"));
        // Only the component for each target's own axis is collected, x for RotateX and z for
        // RotateZ. This checks a bounded swing that still covers a real range.
        var x = o.Where(b => b.StartsWith("RotateX")).Select(b => Rotation(b)[0]).ToArray();
        var z = o.Where(b => b.StartsWith("RotateZ")).Select(b => Rotation(b)[2]).ToArray();
        Assert.All(x.Concat(z), v => Assert.InRange(v, -0.32f, 0.32f));
        Assert.True(x.Max() - x.Min() > 0.3f && z.Max() - z.Min() > 0.3f);
    }

    [Fact]
    public void BlueLightFlickersForFiveSecondsAndTheRedLightKeepsFlickering()
    {
        // Blocks 3 and 5 are blue half a second apart, while blocks 7 and 10 are blue after the
        // five-second mark. Blocks 8 and 11 are red at those same two later moments.
        var o = Play("Scene1", "wait 0.5", "show BlueLight", "wait 0.5", "show BlueLight", "wait 5", "show BlueLight", "show RedLight", "wait 0.5", "show BlueLight", "show RedLight");
        Assert.NotEqual(Field(o[3], "intensity"), Field(o[5], "intensity"));
        Assert.Equal(Field(o[7], "intensity"), Field(o[10], "intensity"));
        Assert.NotEqual(Field(o[8], "intensity"), Field(o[11], "intensity"));
    }

    [Fact]
    public void CancelPausesAndResumes()
    {
        // Block 2 is the first Cancel, block 3 is a wait while paused, blocks 4 and 5 are Cancel
        // and a wait after resuming, and block 7 is the Resume click.
        var o = Play("Scene2", "Cancel", "wait 1", "Cancel", "wait 1", "Cancel", "click Resume");
        Assert.Contains("PausePanel\nResume\nQuit\nRestart_Button 1", o[2]);
        Assert.Equal(Field(o[2], "Time Left:"), Field(o[3], "Time Left:"));
        Assert.DoesNotContain("PausePanel", o[4]);
        Assert.DoesNotContain("Restart_Button 1", o[4]);
        Assert.NotEqual(Field(o[4], "Time Left:"), Field(o[5], "Time Left:"));
        Assert.DoesNotContain("PausePanel", o[7]);
    }

    [Fact]
    public void RestartButtonReloadsTheLevel()
    {
        var o = Play(["Scene2", .. Shoot("Button1"), "Cancel", "click Restart_Button 1"]);
        Assert.Contains("scene: level1", o[^1]);
        Assert.Contains("Turn all buttons ON: 0/6", o[^1]);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        // The four blocks are the opening screen, Scene2, Cancel and Quit. The trailing Scene3
        // must add nothing.
        var o = Play("Scene2", "Cancel", "click Quit", "Scene3");
        Assert.Equal(4, o.Length);
    }

    [Fact]
    public void DebugKeysJumpToScenes()
    {
        // Block i+1 belongs to the i-th command, and its first line must name the loaded scene.
        var o = Play("Scene4", "Scene3", "Scene2", "Scene1", "Scene0");
        var scenes = new[] { "level3", "level2", "level1", "_IntroLevel", "__TitleScreen" };
        for (int i = 0; i < scenes.Length; i++)
            Assert.Equal("scene: " + scenes[i], o[i + 1].Split('\n')[0]);
    }

    [Fact]
    public void MenuLivesOnAndEachSceneGetsAnEventSystem()
    {
        var o = Play("Scene2", "Scene3", "show Menu", "show EventSystem");
        Assert.Contains("Menu: active", o[3]);
        Assert.Contains("EventSystem: active", o[4]);
    }

    [Fact]
    public void ButtonAlreadyOnCountsOnce()
    {
        // Shooting the same button twice must still leave the count at one.
        var o = Play(["Scene2", .. Shoot("Button1", "Button1")]);
        Assert.Contains("Turn all buttons ON: 1/6", o[^1]);
    }

    [Fact]
    public void ShotWithinTheFireRateIsHeldBack()
    {
        // There is no wait between the two Fire1 commands, unlike in Shoot, so only one hit may
        // score.
        var o = Play("Scene2", "aim PracticeTarget", "Fire1", "aim PracticeTarget", "Fire1");
        Assert.Contains("Score: 1", o[^1]);
    }

    [Fact]
    public void AfterTimeUpInTheLastLevelTheDoorStaysShut()
    {
        // Scene4 has 8 buttons. The final block must still show level4 with all 8 on and the door
        // refusing passage.
        var o = Play(["Scene4", .. Buttons(8), "go Door", "Use", "wait 10.1", .. Buttons(8), "go Door"]);
        Assert.Contains("scene: level4", o[^1]);
        Assert.Contains("Turn all buttons ON: 8/8", o[^1]);
        Assert.Contains("NoPassagePrompt", o[^1]);
    }

    [Fact]
    public void CancelDoesNothingOnTheTitleScreen()
    {
        // Block 1 is Cancel's output, and it must be exactly the scene line.
        var o = Play("Cancel");
        Assert.Equal("scene: __TitleScreen", o[1]);
    }
}
