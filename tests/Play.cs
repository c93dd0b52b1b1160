using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the example's scenes from a fresh world, with the example's own commands, as a player would.
/// </summary>
public abstract class Play
{
    protected Player player;
    protected StringWriter output;

    protected void Begin(Action saved = null, string adsFill = null)
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("ADS_FILL", adsFill);
        LevelSelection.Levelselected = 0;
        saved?.Invoke();
        Console.SetOut(output = new StringWriter());
        player = new Player();
        player.Start();
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines) player.Run(line);
    }

    /// <summary>From the main menu through the garage and level selection into a level, before its countdown ends.</summary>
    protected CarScript ToGame()
    {
        Do("click Garage", "wait 0.5", "click Play", "wait 0.5", "click Start", "wait 0.5");
        return Find<CarScript>();
    }

    protected static T Find<T>(string name = null) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => name == null || c.name == name);
    protected static string Text(string name) => Find<Text>(name).text;
    protected static bool Shown(string name) => GameObject.Find(name);
    protected static int Coins => PlayerPrefs.GetInt("coins");
    protected static GameManager Game => GameManager.Instance;
}
