// Stand-in for Uni Bullet Hell's UbhSingletonMonoBehavior<T>: one shared instance per type, set in Awake,
// or created on a new GameObject the first time it is asked for.
using UnityEngine;

public class UbhSingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        if (_instance == null) _instance = this as T;
    }
}
