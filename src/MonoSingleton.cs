using UnityEngine;

/// <summary>
/// Base of the managers: Instance is the one that registered in its Awake, else one found in the
/// scene, else a new object made for it. Initialize runs once for each instance.
/// </summary>
public class MonoSingleton<T> : ShadowBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    private bool _initialized;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                _instance.InitializeOnce();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = (T)this;
        }
        InitializeOnce();
    }

    private void InitializeOnce()
    {
        if (_initialized)
        {
            return;
        }
        _initialized = true;
        Initialize();
    }

    public virtual void Initialize()
    {
    }
}
