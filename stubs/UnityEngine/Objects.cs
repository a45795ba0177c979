// Stand-in for Unity's object model: Object, GameObject, Component, Transform and MonoBehaviour.
// Unity is not rebuilt here; these hold only what the game's scripts call, and Engine runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Object {
    public string name;
    internal bool destroyed;

    /// <summary>
    /// As in Unity, an object of an unloaded scene compares equal to null.
    /// </summary>
    public static bool operator ==(Object a, Object b)
    {
        bool aNull = ReferenceEquals(a, null) || a.destroyed;
        bool bNull = ReferenceEquals(b, null) || b.destroyed;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    /// <summary>
    /// Copies a game object with its children and components into the current scene.
    /// </summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = ((GameObject)original).Copy(original.name + "(Clone)", null);
        copy.transform.position = position;
        return copy;
    }
}

public class GameObject : Object {
    public string tag = "Untagged";
    public Transform transform;
    public bool activeSelf = true;
    internal List<Component> components = new List<Component>();

    /// <summary>
    /// A new object belongs to the current scene; Engine.Prefab takes it out.
    /// </summary>
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy
    {
        get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    /// <summary>
    /// Prints what the code shows or hides; a scene's builder sets activeSelf as its file holds it.
    /// </summary>
    public void SetActive(bool value)
    {
        if (value != activeSelf)
        {
            Console.WriteLine((value ? "Shows " : "Hides ") + name);
        }
        activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component
    {
        foreach (Component component in components)
        {
            if (component is T found)
            {
                return found;
            }
        }
        return null;
    }

    internal GameObject Copy(string copyName, Transform parent)
    {
        GameObject copy = new GameObject(copyName);
        copy.tag = tag;
        copy.activeSelf = activeSelf;
        copy.transform.parent = parent;
        copy.transform.localPosition = transform.localPosition;
        foreach (Component component in components)
        {
            if (!(component is Transform))
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
        }
        foreach (Transform child in transform.children)
        {
            child.gameObject.Copy(child.gameObject.name, copy.transform);
        }
        return copy;
    }
}

public class Component : Object {
    public GameObject gameObject;

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    public T GetComponent<T>() where T : Component
    {
        return gameObject.GetComponent<T>();
    }

    /// <summary>
    /// Runs the method of that name, public or not, on every behaviour of this object, with the
    /// value where the method takes one.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component component in gameObject.components.ToArray())
        {
            if (component is MonoBehaviour behaviour)
            {
                Engine.Call(behaviour, methodName, value);
            }
        }
    }

    internal Component Clone()
    {
        return (Component)MemberwiseClone();
    }
}

/// <summary>
/// Children keep their offset from the parent, so they move with it. No rotation or scale.
/// </summary>
public class Transform : Component {
    public Vector3 localPosition;
    private Transform parentTransform;
    internal List<Transform> children = new List<Transform>();

    public Vector3 position
    {
        get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }

    /// <summary>
    /// Setting the parent keeps the world position, as SetParent does by default.
    /// </summary>
    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = value;
            if (value != null)
            {
                value.children.Add(this);
            }
            position = world;
        }
    }

    public Transform GetChild(int index)
    {
        return children[index];
    }
}

public class MonoBehaviour : Component {
    internal bool started;

    /// <summary>
    /// Runs the method once the delay has passed in scaled time.
    /// </summary>
    public void Invoke(string methodName, float time)
    {
        Engine.invokes.Add((this, methodName, Time.time + time));
    }

    /// <summary>
    /// Runs the routine up to its first yield now, then one step each frame after Update.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Engine.coroutines.Add(routine);
        }
    }
}

}
