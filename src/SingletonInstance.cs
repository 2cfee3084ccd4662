using System;
using UnityEngine;

/// <summary>
/// The lazily created single instance of T. A plain class is made with its parameterless
/// constructor (public or not); a MonoBehaviour is added to a new GameObject named after the type,
/// kept across level loads.
/// </summary>
public class SingletonInstance<T> where T : class
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                if (typeof(MonoBehaviour).IsAssignableFrom(typeof(T)))
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    instance = go.AddComponent(typeof(T)) as T;
                }
                else
                {
                    instance = (T)Activator.CreateInstance(typeof(T), true);
                }
            }
            return instance;
        }
    }
}
