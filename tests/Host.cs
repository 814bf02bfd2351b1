using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the engine player's part with the example's scenes or the tests' own, and runs frames.</summary>
static class Host
{
    public static readonly StringWriter Log = new StringWriter();

    /// <summary>
    /// Registers the example's scenes, or those given, loads the one at start and runs a frame.
    /// Gravity, which the scene before may have turned, and input start anew.
    /// </summary>
    public static void Load(int start, params Action[] scenes)
    {
        Console.SetOut(Log);
        Log.GetStringBuilder().Clear();
        Input.axes.Clear();
        Input.buttons.Clear();
        Scenes.Register();
        if (scenes.Length > 0)
        {
            SceneManager.builders.Clear();
            SceneManager.builders.AddRange(scenes);
        }
        SceneManager.LoadScene(start);
        PlayerLoop.RunFrame();
        Physics2D.gravity = new Vector2(0, -9.81f);
    }

    public static void Run(float seconds)
    {
        for (int frame = 0; frame < MathF.Round(seconds / Time.deltaTime); frame++)
            PlayerLoop.RunFrame();
    }
}
