/*
 * Base for components that should exist only once. ins finds the first live T in the scene on
 * demand. Awake registers the first instance, destroys the GameObject of any later one, and can
 * keep the survivor across scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Component
{
    private static T _ins;
    public static T ins
    {
        get
        {
            // Unity's bool test on an object is also false for destroyed objects, so a stale
            // reference triggers a new search.
            if (!_ins) _ins = FindObjectOfType<T>();
            return Singleton<T>._ins;
        }
        private set
        {
            Singleton<T>._ins = value;
        }
    }

    public bool dontDestroy = false;

    /// <summary>
    /// Virtual, so subclasses that override it must call base.Awake or the duplicate check won't
    /// run.
    /// </summary>
    public virtual void Awake()
    {
        if (!Singleton<T>.ins) Singleton<T>.ins = this as T;
        else if(Singleton<T>.ins != this) Destroy(gameObject);

        if (ins == this && dontDestroy) DontDestroyOnLoad(gameObject);
    }
}
