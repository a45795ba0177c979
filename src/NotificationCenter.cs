using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shared centre through which a script runs a method, by name, on the scripts observing that
/// name. Observers of an unloaded scene compare equal to null and are dropped before each post.
/// </summary>
public class NotificationCenter {

    private static NotificationCenter defaultCenter;
    private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter()
    {
        if (defaultCenter == null)
        {
            defaultCenter = new NotificationCenter();
        }
        return defaultCenter;
    }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        observers[name].Add(observer);
    }

    public void PostNotification(Component sender, string name)
    {
        if (observers.ContainsKey(name))
        {
            observers[name].RemoveAll(observer => observer == null);
            foreach (Component observer in observers[name].ToArray())
            {
                observer.SendMessage(name);
            }
        }
    }
}
