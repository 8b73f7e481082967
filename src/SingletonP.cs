/*
 * Same one-instance rule as Singleton, but derived from Photon.MonoBehaviour so subclasses also
 * get its members. Its Awake is private and not virtual.
 */
using UnityEngine;

public class SingletonP<T> : Photon.MonoBehaviour where T : Component
{
    private static T _ins;
    public static T ins
    {
        get
        {
            // A destroyed or missing instance fails this test, so the scene is searched again.
            if (!_ins) _ins = FindObjectOfType<T>();
            return SingletonP<T>._ins;
        }
        private set
        {
            SingletonP<T>._ins = value;
        }
    }

    public bool dontDestroy = false;

    void Awake()
    {
        if (!SingletonP<T>.ins) SingletonP<T>.ins = this as T;
        else if (SingletonP<T>.ins != this) Destroy(gameObject);

        // Only the registered instance is kept across scene loads; duplicates have already been
        // queued for destruction.
        if (ins == this && dontDestroy) DontDestroyOnLoad(gameObject);
    }
}
