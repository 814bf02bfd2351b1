using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the engine player's part: lays scenes out as their files would, and runs frames.</summary>
static class Host
{
    public static readonly StringWriter Log = new StringWriter();
    /// <summary>Made before any scene is loaded, so it is a prefab.</summary>
    public static GameObject Bullet;

    /// <summary>Registers the scenes, loads the one at start and runs a frame. Gravity and input start anew.</summary>
    public static void Load(int start, params Action[] scenes)
    {
        if (Bullet is null)
        {
            Bullet = Box("Bullet", 0, 0, 0.2f, 0.2f, "Bullet", trigger: true);
            Bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
            Bullet.AddComponent<playerBullet>().bulletSpeed = 10;
            Bullet.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        }
        Console.SetOut(Log);
        Log.GetStringBuilder().Clear();
        Physics2D.gravity = new Vector2(0, -9.81f);
        Input.axes.Clear();
        Input.buttons.Clear();
        SceneManager.builders.Clear();
        SceneManager.builders.AddRange(scenes);
        SceneManager.LoadScene(start);
        PlayerLoop.RunFrame();
    }

    public static void Run(float seconds)
    {
        for (int frame = 0; frame < MathF.Round(seconds / Time.deltaTime); frame++)
            PlayerLoop.RunFrame();
    }

    public static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    public static GameObject Box(string name, float x, float y, float width = 1, float height = 1, string tag = "Untagged", bool trigger = false)
    {
        var go = Make(name, x, y, tag);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>Sets a field as the engine's serializer does, private ones included.</summary>
    public static T Set<T>(T target, string field, object value)
    {
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }
}
