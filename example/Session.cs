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

    static bool loaded;

    /// <summary>Starts the game: the menu scene is loaded first.</summary>
    public static void Launch()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Scenes.Build(scene.name);
            loaded = true;
        };
        SceneManager.LoadScene("Loading");
        Step();
    }

    /// <summary>Runs frames. If the last one loads a scene, the scene's first frame follows, so the
    /// screen is read after its scripts' Start, as the engine draws it.</summary>
    static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            loaded = false;
            Host.RunFrame(Frame);
        }
        if (frames > 0 && loaded)
        {
            Host.RunFrame(Frame);
        }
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
            if (float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Wait(seconds);
            }
            else
            {
                Console.WriteLine(words[1] + " is not a number of seconds.");
            }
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
        Step((int)Math.Round(seconds / Frame));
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
                object value = null;
                try
                {
                    value = arg == null ? null : Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                    Console.WriteLine(method + " takes a number, not " + arg + ".");
                    return;
                }
                script.gameObject.SendMessage(method, value);
                Step();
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
        Step();
    }

    /// <summary>The first active object of that name.</summary>
    public static GameObject Find(string name) =>
        Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).FirstOrDefault(g => g.name == name);

    public static string Screen()
    {
        GameObject[] objects = Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).ToArray();
        string[] shown = objects.Select(g => g.name).ToArray();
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
            lines.Add("vehicle: " + string.Join(", ", Numbered(shown, "Vehicle").Select(v => v + " painted "
                + ((Material)typeof(ColorHandler).GetField("V" + v.Substring(7) + "MainColor").GetValue(menu.colorhandler)).color))
                + ", background: " + string.Join(", ", Numbered(shown, "Background")));
        }
        if (Object.FindObjectOfType(typeof(PlayUIManager)) is PlayUIManager play)
        {
            BrakeMaterial brake = (BrakeMaterial)Object.FindObjectOfType(typeof(BrakeMaterial));
            lines.Add("level: " + string.Join(", ", play.ChallengesLevels.Where(l => l.activeSelf).Select(l => l.name))
                + ", player at " + Find("Player").transform.position + ", next: " + string.Join(", ", objects.Where(g => g.CompareTag("Point")).Select(g => g.name))
                + ", camera: " + ((RCC_Camera)Object.FindObjectOfType(typeof(RCC_Camera))).cameraMode
                + (brake == null ? "" : ", brake lights: " + brake.CarBrakeMaterials[0].color));
            List<string> world = objects.Where(g => g.CompareTag("GoldBrick") || g.name.StartsWith("MazePoint") || g.name == "MiniMapImage").Select(g => g.name).ToList();
            int balls = objects.Count(g => g.CompareTag("Ball"));
            if (balls > 0)
            {
                world.Add(balls + " pool balls");
            }
            if (Find("Pendulum") is GameObject pendulum)
            {
                Vector3 arm = pendulum.transform.TransformDirection(new Vector3(0, 0, 1));
                world.Add("Container at " + Find("Container").transform.position + ", Rotator at " + Find("Rotator").transform.position
                    + ", Pendulum at " + (Math.Atan2(-arm.y, arm.z) * 180 / Math.PI).ToString("0.0", CultureInfo.InvariantCulture) + " degrees, "
                    + Object.FindObjectsOfType(typeof(Rigidbody)).Count(r => !((Rigidbody)r).velocity.Equals(new Vector3())) + " cannon balls fired"
                    + (Find("FallingHurdle") == null ? "" : ", FallingHurdle"));
            }
            lines.Add("world: " + string.Join(", ", world));
        }
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>The names that are the prefix and a number, as Vehicle2 or Background3.</summary>
    static IEnumerable<string> Numbered(string[] names, string prefix) =>
        names.Where(n => n.StartsWith(prefix) && n.Length > prefix.Length && char.IsDigit(n[prefix.Length]));
}
