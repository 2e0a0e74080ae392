using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test is a new launch of the app with no saved progress; it plays through the start's
/// scenes with the start's commands and reads what the screen and the console show.</summary>
public abstract class GameTest
{
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        GameManager.AdWatched = 0;
        System.Console.SetOut(Output);
    }

    protected static void Launch() => Session.Launch();

    /// <summary>Closes the game, as the start does at the end of its input, and starts it again.</summary>
    protected static void Relaunch()
    {
        Application.Quit();
        Host.Reset();
        GameManager.AdWatched = 0;
        Launch();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Session.Run(line);
        }
    }

    /// <summary>From the menu to the given level, with the current vehicle.</summary>
    protected static void PlayLevel(int level) => Run("OnPlayPressed", "LoadLevel " + level, "OnVehicleSelected", "wait 3");

    protected static void PassCheckpoints() => Run("enter Player Point1", "enter Player Point2", "enter Player Point3");

    /// <summary>Waits until the level's clock shows the given seconds left.</summary>
    protected static void WaitUntilLeft(int seconds)
    {
        while (int.Parse(Text("MinsText")) * 60 + int.Parse(Text("SecondsText")) > seconds)
        {
            Run("wait 0.05");
        }
    }

    /// <summary>The level's clock, minutes and seconds left.</summary>
    protected static string Clock() => Text("MinsText") + ":" + Text("SecondsText");

    protected static bool Shown(string name) => Session.Find(name) != null;

    protected static string Text(string name) => Session.Find(name).GetComponent<Text>().text;

    /// <summary>A line of the screen the start prints, such as "panels" or "levels open".</summary>
    protected static string Screen(string line) =>
        Session.Screen().Split('\n').Select(l => l.Trim()).First(l => l.StartsWith(line + ":")).Substring(line.Length + 1).Trim();

    protected static T Find<T>() where T : Object => (T)Object.FindObjectOfType(typeof(T));
}
