// The host's side of a play session: the typed commands (a button, a wait, a trigger) and what the
// screen shows after each. Program.cs reads the commands; the tests call the same methods.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Session
{
    /// <summary>Every frame lasts this long: 20 frames a second.</summary>
    public const float Frame = 0.05f;

    /// <summary>Starts the game: the menu scene is loaded first.</summary>
    public static void Launch()
    {
        SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
        SceneManager.LoadScene("Loading");
        Host.RunFrame(Frame);
    }

    /// <summary>`NAME [ARG]` presses a button, `wait SECONDS` lets time pass, `enter A B` lets B touch A.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "wait" && words.Length == 2)
        {
            Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (words[0] == "enter" && words.Length == 3)
        {
            Enter(words[1], words[2]);
        }
        else
        {
            Press(words[0], words.Length > 1 ? words[1] : null);
        }
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Host.RunFrame(Frame);
        }
    }

    /// <summary>Calls the public method of the first script on screen that has it, as a button would,
    /// then runs a frame.</summary>
    public static void Press(string method, string arg = null)
    {
        foreach (MonoBehaviour script in Object.FindObjectsOfType(typeof(MonoBehaviour)))
        {
            MethodInfo m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m != null)
            {
                script.gameObject.SendMessage(method, arg == null ? null : Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture));
                Host.RunFrame(Frame);
                return;
            }
        }
        Console.WriteLine("No button " + method + " on screen.");
    }

    /// <summary>Raises OnTriggerEnter on A with B's collider, as the physics would: both on screen and
    /// B's collider enabled. Then runs a frame.</summary>
    public static void Enter(string a, string b)
    {
        GameObject target = Find(a);
        Collider other = Find(b)?.GetComponent<Collider>();
        if (target == null || other == null || !other.enabled)
        {
            Console.WriteLine(b + " does not touch " + a + ".");
            return;
        }
        target.SendMessage("OnTriggerEnter", other);
        Host.RunFrame(Frame);
    }

    /// <summary>The first active object of that name.</summary>
    public static GameObject Find(string name) =>
        Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).FirstOrDefault(g => g.name == name);

    public static string Screen()
    {
        string[] shown = Object.FindObjectsOfType(typeof(Transform)).Select(t => t.name).ToArray();
        List<string> lines = new List<string>
        {
            "[" + SceneManager.GetActiveScene().name + "]",
            "panels: " + string.Join(", ", shown.Where(n => n.EndsWith("Panel"))),
            "shown: " + string.Join(", ", shown.Where(n => n.EndsWith("Btn") || n.EndsWith("Button") || n.EndsWith("Holder") || n.StartsWith("star"))),
            "texts: " + string.Join(" | ", Object.FindObjectsOfType(typeof(Text)).Cast<Text>().Where(t => t.text != "")
                .Select(t => t.name + ": " + t.text.Replace("\n", " "))),
        };
        if (Object.FindObjectOfType(typeof(MainUIManager)) is MainUIManager menu)
        {
            lines.Add("levels open: " + string.Join(" ", menu.LevelsBtns.Where(b => b.interactable).Select(b => b.name.Substring(5)
                + new string('*', Enumerable.Range(1, 3).Count(s => b.transform.Find("Star" + s).GetComponent<Image>().color.Equals(Color.white))))));
            lines.Add("settings: " + RCC_Settings.Instance.behaviorType + ", " + RCC_Settings.Instance.mobileController + ", sound " + (AudioListener.pause ? "off" : "on"));
        }
        return string.Join(Environment.NewLine, lines);
    }
}
