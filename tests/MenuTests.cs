/*
 * Drives the example's own menu scenes by sending button handler names to the canvas, HUD and
 * options objects. The tests then check which panels are active, what was logged and which build
 * index is active. A scene change asked for by a handler takes effect only at the end of a frame,
 * so each test runs a frame before reading the index. The last test runs the built example as a
 * separate dotnet process and compares its output with the README's sample session.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static GameUIManager;

public class MenuTests
{
    static int Scene() => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// The order matches the boolean arrays the tests expect: main, options, level choice, audio.
    /// </summary>
    static bool[] Panels() => new[] { "MainMenu", "OptionsMenu", "LevelChooseMenu", "AudioMenu" }.Select(p => Scenes.Find(p).activeSelf).ToArray();

    [Fact]
    public void StartButtonAnimatesTheBackgroundThenLoadsLevelOne()
    {
        Host.Load(0);
        Scenes.Find("Canvas").SendMessage("OnClickedStartButton");
        Assert.Contains("animator: Start", Host.Log.ToString());
        // The new scene loads between 1.5 s and 1.7 s after the click, while the background
        // animation plays.
        Host.Run(1.5f);
        Assert.Equal(0, Scene());
        Host.Run(0.2f);
        Assert.Equal(1, Scene());
    }

    [Fact]
    public void TitleButtonsSwitchPanelsChooseLevelsAndQuit()
    {
        Host.Load(0);
        var canvas = Scenes.Find("Canvas");
        canvas.SendMessage("OnClickedOptionsButton");
        Assert.Equal(new[] { false, true, false, false }, Panels());
        canvas.SendMessage("OnClickedChooseLevel");
        Assert.Equal(new[] { false, false, true, false }, Panels());
        canvas.SendMessage("OnClickedBack");
        Assert.Equal(new[] { true, false, false, false }, Panels());
        // Quitting only logs and sets a flag, so the test goes on using the same canvas.
        canvas.SendMessage("OnClickedQuitButton");
        Assert.Contains("quit", Host.Log.ToString());
        Assert.True(Application.quitRequested);
        // ChooseLevel takes a build index, and LoadScene only records it, hence the frame before
        // the check.
        canvas.SendMessage("ChooseLevel", 2);
        PlayerLoop.RunFrame();
        Assert.Equal(2, Scene());
    }

    [Fact]
    public void LevelMenusRestartShowOptionsResumeQuitAndGoBackToTitle()
    {
        Host.Load(1);
        // Instance is GameUIManager's static one. After a restart the old instance reads as
        // destroyed, and a different one has replaced it.
        var first = Instance;
        Scenes.Find("HUD").SendMessage("OnClickedRestart");
        PlayerLoop.RunFrame();
        Assert.Equal(1, Scene());
        Assert.False(first);
        Assert.True(Instance);
        Assert.NotSame(first, Instance);

        GameObject hud = Scenes.Find("HUD"), options = Scenes.Find("OptionsMenu");
        hud.SendMessage("OnClickedOptionsMenu");
        Assert.True(options.activeSelf);
        Assert.False(hud.activeSelf);
        options.SendMessage("OnClickedResume");
        Assert.True(hud.activeSelf);
        Assert.False(options.activeSelf);

        hud.SendMessage("OnClickedOptionsMenu");
        options.SendMessage("OnClickedQuit");
        Assert.Contains("quit", Host.Log.ToString());
        options.SendMessage("OnClickedBackToTitle");
        PlayerLoop.RunFrame();
        Assert.Equal(0, Scene());
    }

    [Fact]
    public void WinMenuLoadsTheNextSceneAfterTwoSecondsAndTheTitleAfterTheLast()
    {
        Host.Load(1);
        // The next scene loads between 1.9 s and 2.1 s after the win menu shows. From index 2 the
        // test expects the title at index 0, treating 2 as the last scene.
        Instance.SetUIState(GameUIState.WinMenu);
        Host.Run(1.9f);
        Assert.Contains("sound: Win", Host.Log.ToString());
        Assert.Equal(1, Scene());
        Host.Run(0.2f);
        Assert.Equal(2, Scene());

        Instance.SetUIState(GameUIState.WinMenu);
        Host.Run(2.1f);
        Assert.Equal(0, Scene());
    }

    [Fact]
    public void TheReadmesSampleSessionPrintsWhatItSays()
    {
        // The text after the sample-session heading is split on code fences: element 1 is the
        // first fenced block, the input, and element 3 the second, the expected output.
        var sample = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "README.md")).Split("## Sample session")[1].Split("```");
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using var example = Process.Start(start);
        example.StandardInput.Write(sample[1].TrimStart());
        // Closing standard input ends the example's input, so ReadToEnd can finish once the
        // process closes its output.
        example.StandardInput.Close();
        // Both sides are trimmed, so leading and trailing blank lines do not affect the
        // comparison.
        Assert.Equal(sample[3].Trim(), example.StandardOutput.ReadToEnd().Trim());
    }
}
