/*
 * Tests built on this base share the engine's global state, which the assembly attribute keeps
 * from running in parallel, and every helper is static over it. The constructor gives PlayerPrefs
 * a new file and clears the Play Games player before Restart resets the engine and loads MainMenu.
 * Run passes each command line to Host, Until steps frames, and Money and Best read the saved
 * totals.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityMegaIntegration;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game anew on empty prefs: the example's scenes on the engine stand-in, driven
/// with the host's commands.
/// </summary>
public abstract class Game
{
    protected readonly StringWriter output = new StringWriter();
    //-------------------------------------------------------
    protected Game()
    {
        // Each test points the prefs at a new temp file, so coins, best score and themes saved by
        // an earlier test are not read back.
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.GetTempFileName());
        // Unset, so sign-in fails until a test names a player, as the leaderboard test does.
        Environment.SetEnvironmentVariable("PLAYGAMES_PLAYER", null);
        // Console output is collected so tests can search it for lines such as "Jumped" or the
        // leaderboard line.
        Console.SetOut(output);
        Scenes.Register();
        Restart();
    }
    //-------------------------------------------------------
    protected static void Restart()
    {
        Engine.Reset();
        SceneManager.LoadScene("MainMenu");
        Run("wait 0.5");
    }
    //-------------------------------------------------------
    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }
    //-------------------------------------------------------
    protected static void Until(Func<bool> done)
    {
        // At most 3000 frames are stepped before the assert, so a condition that never comes true
        // fails the test instead of hanging it.
        for (int i = 0; i < 3000 && !done(); i++) Engine.Frame();
        Assert.True(done());
    }
    //-------------------------------------------------------
    protected static T Find<T>()
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }
    //-------------------------------------------------------
    protected static PlayerController Player
    {
        get { return Find<PlayerController>(); }
    }
    //-------------------------------------------------------
    protected static int Money
    {
        // The -1 default tells a missing key apart from a stored 0.
        get { return PlayerPrefs.GetInt("totalMoney", -1); }
    }
    //-------------------------------------------------------
    protected static int Best
    {
        get { return PlayerPrefs.GetInt("totalScore", -1); }
    }
    //-------------------------------------------------------
    // A run that collects a coin on the way to a hurdle.
    protected static void PlayAndDie(int coins)
    {
        // Objects are put at x 0, z -8, the player's start spot, each followed by 0.1 s of play;
        // with coins 2 the run should bank two coins before the Finish hurdle ends it.
        Run("send UIManager PlayGame", "wait 0.5");
        for (int i = 0; i < coins; i++) Run("put Coins 0 -8", "wait 0.1");
        Run("put Finish 0 -8", "wait 0.1");
    }
}
