// Stand-in for Unity's player loop: Awake, Start, Update, Invoke, coroutines, Time, end-of-frame
// destruction and scene loading. Host is not Unity's: it is the one host-facing call, RunFrame,
// with which the example and the tests run frames of a given real length, so runs repeat.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static string pendingScene;
        internal static bool loading;
        internal static int frame;
        internal static System.Random random = new System.Random(1);

        /// <summary>Set by Application.Quit: the host stops running frames.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Not Unity's: runs one frame that lasts the given seconds of real time.</summary>
        public static void RunFrame(float seconds)
        {
            frame++;
            Time.realtime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            MonoBehaviour[] scripts = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && Runs(s)))
            {
                script.started = true;
                if (Call(script, "Start", null) is IEnumerator routine)
                {
                    StartRoutine(script, routine, null);
                }
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.started && Runs(s)))
            {
                Call(script, "Update", null);
            }
            foreach (var due in invokes.Where(i => i.at <= Time.time + 1e-6f).ToArray())
            {
                invokes.Remove(due);
                if (due.owner)
                {
                    Call(due.owner, due.method, null);
                }
            }
            foreach (Coroutine routine in routines.ToArray())
            {
                if (!routine.owner)
                {
                    routine.done = true;
                }
                else if (!routine.done && routine.Ready)
                {
                    routine.Step();
                }
            }
            routines.RemoveAll(r => r.done);

            foreach (Object obj in doomed.ToArray())
            {
                obj.DestroyNow();
            }
            doomed.Clear();
            if (pendingScene != null)
            {
                LoadScene();
            }
        }

        static bool Runs(MonoBehaviour script) => script && script.awoken && script.enabled && script.gameObject.activeInHierarchy;

        /// <summary>Unloads every object not kept by DontDestroyOnLoad, lets the host build the new scene,
        /// then awakes its objects in the order they were made.</summary>
        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => !g.persistent && g.transform.parent is null).ToArray())
            {
                g.DestroyNow();
            }
            loading = true;
            SceneManager.Loaded(name);
            loading = false;
            foreach (GameObject g in objects.Where(g => g.transform.parent is null).ToArray())
            {
                AwakeAll(g);
            }
        }

        /// <summary>Awakes the scripts of an active object and its children that have not awoken yet.</summary>
        internal static void AwakeAll(GameObject g)
        {
            if (loading || !g || !g.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToArray())
            {
                script.awoken = true;
                if (script)
                {
                    Call(script, "Awake", null);
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                AwakeAll(child.gameObject);
            }
        }

        /// <summary>Calls a script's method by name, as the engine finds it: private ones too, with the
        /// argument if one is given. A script without the method is left alone.</summary>
        internal static object Call(MonoBehaviour script, string methodName, object value)
        {
            for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (value == null ? 0 : 1));
                if (method != null)
                {
                    try
                    {
                        return method.Invoke(script, value == null ? null : new[] { value });
                    }
                    catch (TargetInvocationException e)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            return null;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            Coroutine routine = new Coroutine { owner = owner, body = body, name = name };
            routines.Add(routine);
            routine.Step();
            return routine;
        }

        /// <summary>Not Unity's, for the tests: a new launch of the app. Every object, coroutine and
        /// stand-in state is gone, time starts at 0 and PlayerPrefs are read again from their file.</summary>
        internal static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
            {
                g.DestroyNow();
            }
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            pendingScene = null;
            QuitRequested = false;
            frame = 0;
            random = new System.Random(1);
            Time.time = Time.deltaTime = 0;
            Time.realtime = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            PlayerPrefs.prefs = null;
            SceneManager.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            ChartboostSDK.Chartboost.cached.Clear();
            UnityEngine.Purchasing.UnityPurchasing.approveInTests = false;
            RCC_Settings.instance = null;
        }
    }

    /// <summary>A running coroutine. It resumes on a later frame, once its wait is over.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal string name;
        internal bool done;
        int yieldedAt;
        double until;
        Coroutine inner;

        internal bool Ready => Host.frame > yieldedAt && Time.realtime >= until - 1e-6 && (inner == null || inner.done);

        internal void Step()
        {
            if (!body.MoveNext())
            {
                done = true;
                return;
            }
            yieldedAt = Host.frame;
            inner = body.Current as Coroutine;
            until = body.Current is WaitForSecondsRealtime wait ? Time.realtime + wait.seconds : 0;
        }
    }

    /// <summary>Waits the given seconds of real time, whatever Time.timeScale is.</summary>
    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public static class Time
    {
        internal static double realtime;

        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1;
    }
}
