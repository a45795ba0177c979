// Stand-in for Unity's value types and static services (vectors, colours, time, input, prefs,
// the application), holding only the members the game's scripts call. Engine drives them.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {

public struct Vector2 {
    public float x;
    public float y;
    public static readonly Vector2 zero = new Vector2(0, 0);

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static implicit operator Vector2(Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
}

public struct Vector3 {
    public float x;
    public float y;
    public float z;
    public static readonly Vector3 zero = new Vector3(0, 0, 0);

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static implicit operator Vector3(Vector2 v)
    {
        return new Vector3(v.x, v.y, 0);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y);
    }
}

public struct Quaternion {
    public static readonly Quaternion identity = new Quaternion();
}

public struct Color {
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a = 1)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
    }
}

public static class Mathf {
    public static float Sqrt(float f)
    {
        return (float)Math.Sqrt(f);
    }

    public static float Pow(float f, float p)
    {
        return (float)Math.Pow(f, p);
    }
}

public static class Random {
    private static System.Random random = new System.Random();

    /// <summary>
    /// Excludes max, as Unity's int overload does.
    /// </summary>
    public static int Range(int min, int max)
    {
        return random.Next(min, max);
    }
}

public static class Debug {
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

/// <summary>
/// The host sets the screen it runs on.
/// </summary>
public static class Screen {
    public static int width = 1080;
    public static int height = 1920;
    public static float dpi = 440;
}

/// <summary>
/// Kept in memory for the run.
/// </summary>
public static class PlayerPrefs {
    private static Dictionary<string, string> prefs = new Dictionary<string, string>();

    public static string GetString(string key)
    {
        return prefs.TryGetValue(key, out string value) ? value : "";
    }

    public static void SetString(string key, string value)
    {
        prefs[key] = value;
    }

    public static void DeleteAll()
    {
        prefs.Clear();
    }
}

public enum RuntimePlatform { LinuxPlayer, Android }

public static class Application {
    public static int targetFrameRate;
    public static RuntimePlatform platform;

    /// <summary>
    /// The scene is swapped in at the end of the frame.
    /// </summary>
    public static void LoadLevel(string name)
    {
        Engine.sceneToLoad = name;
    }

    public static void OpenURL(string url)
    {
        Console.WriteLine("Opens " + url);
    }

    public static void Quit()
    {
        Console.WriteLine("Quits");
        Engine.quit = true;
    }
}

/// <summary>
/// time is scaled time; realtimeSinceStartup goes on while timeScale is 0.
/// </summary>
public static class Time {
    public static float timeScale = 1;
    public static float time;
    public static float realtimeSinceStartup;
}

public enum KeyCode { Escape = 27 }

/// <summary>
/// A touch or key lasts one frame: Engine sets it and clears it after the frame.
/// </summary>
public static class Input {
    public static Vector3 mousePosition;
    internal static bool mouseDown;
    internal static bool escapeDown;

    public static bool GetMouseButtonDown(int button)
    {
        return button == 0 && mouseDown;
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return key == KeyCode.Escape && escapeDown;
    }
}

}
