using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the scene through the player's own code on an empty or seeded save and drives it with
/// the player's command lines; what the game prints is kept in output.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(Path.GetTempPath(), "plane-game-tests"));
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Seeds the save with key, value pairs (int, float or string), then builds the scene.
    /// </summary>
    protected void Launch(params object[] seed)
    {
        for (int i = 0; i < seed.Length; i += 2)
        {
            if (seed[i + 1] is int number)
            {
                PlayerPrefs.SetInt((string)seed[i], number);
            }
            else if (seed[i + 1] is float real)
            {
                PlayerPrefs.SetFloat((string)seed[i], real);
            }
            else
            {
                PlayerPrefs.SetString((string)seed[i], (string)seed[i + 1]);
            }
        }
        Scene.Build();
    }

    /// <summary>
    /// Runs the command lines; none may end the player or raise an exception in the scripts.
    /// </summary>
    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.True(Host.Execute(line), line);
        }
        Assert.DoesNotContain("Exception", output.ToString());
    }

    /// <summary>
    /// The clip that the audio source on that object plays, or null.
    /// </summary>
    protected static string Playing(GameObject source)
    {
        AudioClip clip = source.GetComponent<AudioSource>().playing;
        return clip == null ? null : clip.name;
    }

    /// <summary>
    /// A flight that lands on the runway, then the count; the summary follows.
    /// </summary>
    protected void FlyAndLand()
    {
        Run("UIController.BtPlay", "Plane.KhoiDong", "wait 0.5", "hit Road", "wait 2.5");
    }
}
