// Stand-in for the Unity player loop and scene manager, for the host (example/) that builds the
// scenes and drives them. Unity is not rebuilt: this does only the engine's work the game's scripts
// rely on. A frame is 1/60 s of real time. A behaviour's Start runs once before its first message.
// Each frame: FixedUpdate in 0.02 s steps of scaled time (each step then moves the 2D bodies and
// calls OnTriggerEnter2D on both objects of every pair of box colliders that starts to overlap),
// Update, one step of each coroutine, the Invokes that are due, and at the end a scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
    public const float FRAME_TIME = 1f / 60f;
    public const float FIXED_TIME = 0.02f;

    /// <summary>
    /// Scene builders by name, for Application.LoadLevel.
    /// </summary>
    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static List<GameObject> objects = new List<GameObject>();
    public static string sceneName;
    public static bool quit;
    internal static string sceneToLoad;
    internal static List<IEnumerator> coroutines = new List<IEnumerator>();
    internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
    private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
    private static double realTime;
    private static double scaledTime;
    private static double fixedTime;

    /// <summary>
    /// Unloads the current scene, whose objects then compare equal to null and never act again,
    /// builds the named one and starts its behaviours.
    /// </summary>
    public static void LoadScene(string name)
    {
        foreach (GameObject gameObject in objects)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(component => component.destroyed = true);
        }
        objects.Clear();
        coroutines.Clear();
        invokes.Clear();
        touching.Clear();
        sceneName = name;
        scenes[name]();
        Run(null);
    }

    /// <summary>
    /// Takes an object and its children out of the scene, to be copied by Instantiate.
    /// </summary>
    public static GameObject Prefab(GameObject gameObject)
    {
        objects.Remove(gameObject);
        foreach (Transform child in gameObject.transform.children)
        {
            Prefab(child.gameObject);
        }
        return gameObject;
    }

    public static void Tap(Vector3 screenPosition)
    {
        Input.mousePosition = screenPosition;
        Input.mouseDown = true;
        Frame();
    }

    public static void Back()
    {
        Input.escapeDown = true;
        Frame();
    }

    public static void Frame()
    {
        IEnumerator[] running = coroutines.ToArray();
        realTime += FRAME_TIME;
        Time.realtimeSinceStartup = (float)realTime;
        scaledTime += FRAME_TIME * Time.timeScale;
        Time.time = (float)scaledTime;
        fixedTime += FRAME_TIME * Time.timeScale;
        while (fixedTime >= FIXED_TIME - 1e-6)
        {
            fixedTime -= FIXED_TIME;
            FixedStep();
        }
        Run("Update");
        foreach (IEnumerator routine in running)
        {
            if (!routine.MoveNext())
            {
                coroutines.Remove(routine);
            }
        }
        foreach (var invoke in invokes.ToArray())
        {
            if (invoke.time <= Time.time)
            {
                invokes.Remove(invoke);
                Call(invoke.owner, invoke.method);
            }
        }
        Input.mouseDown = false;
        Input.escapeDown = false;
        if (sceneToLoad != null)
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            LoadScene(name);
        }
    }

    private static void FixedStep()
    {
        Run("FixedUpdate");
        foreach (GameObject gameObject in objects.Where(o => o.activeInHierarchy))
        {
            Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
            if (body != null)
            {
                gameObject.transform.position += new Vector3(body.velocity.x * FIXED_TIME, body.velocity.y * FIXED_TIME, 0);
            }
        }
        List<BoxCollider2D> colliders = ActiveColliders().ToList();
        HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                if (colliders[i].Overlaps(colliders[j]))
                {
                    now.Add((colliders[i], colliders[j]));
                    if (!touching.Contains((colliders[i], colliders[j])))
                    {
                        colliders[i].SendMessage("OnTriggerEnter2D", colliders[j]);
                        colliders[j].SendMessage("OnTriggerEnter2D", colliders[i]);
                    }
                }
            }
        }
        touching = now;
    }

    internal static IEnumerable<BoxCollider2D> ActiveColliders()
    {
        return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider2D>());
    }

    public static T Find<T>() where T : Component
    {
        return objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>
    /// Runs a message on each active behaviour, after its Start if that has not run yet; a null
    /// message runs only the pending Starts.
    /// </summary>
    private static void Run(string message)
    {
        foreach (GameObject gameObject in objects.ToArray())
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                if (message != null)
                {
                    Call(behaviour, message);
                }
            }
        }
    }

    internal static void Call(MonoBehaviour behaviour, string methodName, object value = null)
    {
        MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null)
        {
            method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }
}

}
