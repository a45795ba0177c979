// Stand-in for the Unity components and assets the game's scripts call: sprites, text, audio,
// the camera, 2D bodies and box colliders. Nothing is drawn or heard; what plays is printed.
using System;

namespace UnityEngine {

/// <summary>
/// A blank placeholder: only its name.
/// </summary>
public class Sprite : Object {
}

public class AudioClip : Object {
}

public class SpriteRenderer : Component {
    public Sprite sprite;
    public Color color = new Color(1, 1, 1);
}

public class TextMesh : Component {
    public string text = "";
}

public class AudioSource : Component {
    public AudioClip clip;
    public bool loop;
    public float volume = 1;
    public bool isPlaying;

    public void Play()
    {
        isPlaying = true;
        Console.WriteLine("Plays " + clip.name);
    }

    public void Stop()
    {
        if (isPlaying)
        {
            Console.WriteLine("Stops " + clip.name);
        }
        isPlaying = false;
    }
}

/// <summary>
/// An orthographic camera: orthographicSize is half the screen's height in world units.
/// </summary>
public class Camera : Component {
    public float orthographicSize = 5;

    public static Camera main
    {
        get { return Engine.Find<Camera>(); }
    }

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        float unit = 2 * orthographicSize / Screen.height;
        Vector3 center = transform.position;
        return new Vector3(center.x + (position.x - Screen.width / 2f) * unit, center.y + (position.y - Screen.height / 2f) * unit, center.z + position.z);
    }
}

/// <summary>
/// Each fixed step moves the object by velocity.
/// </summary>
public class Rigidbody2D : Component {
    public Vector2 velocity;
}

public class Collider2D : Component {
}

/// <summary>
/// A box of this size centred on the object.
/// </summary>
public class BoxCollider2D : Collider2D {
    public Vector2 size = new Vector2(1, 1);

    internal bool Overlaps(BoxCollider2D other)
    {
        Vector3 a = transform.position;
        Vector3 b = other.transform.position;
        return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
    }

    internal bool Contains(Vector2 point)
    {
        Vector3 a = transform.position;
        return Math.Abs(a.x - point.x) * 2 <= size.x && Math.Abs(a.y - point.y) * 2 <= size.y;
    }
}

public struct RaycastHit2D {
    public Collider2D collider;

    public Transform transform
    {
        get { return collider.transform; }
    }
}

public static class Physics2D {
    /// <summary>
    /// Only the zero direction is served: the active collider under the point, the one nearest
    /// the camera (lowest z) first.
    /// </summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
    {
        RaycastHit2D hit = new RaycastHit2D();
        foreach (BoxCollider2D collider in Engine.ActiveColliders())
        {
            if (collider.Contains(origin) && (hit.collider == null || collider.transform.position.z < hit.transform.position.z))
            {
                hit.collider = collider;
            }
        }
        return hit;
    }
}

}

namespace UnityEngine.UI {

public class Text : Component {
    public string text = "";
    public Color color = new Color(0, 0, 0);
}

public class Image : Component {
    public Sprite sprite;
}

}
