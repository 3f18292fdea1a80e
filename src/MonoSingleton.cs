/*
 * Base of a MonoBehaviour that exists once. The first instance to come up (Awake) becomes the
 * instance and runs Init once; another one that comes up while it lives is destroyed with its
 * GameObject, as a scene that holds a copy of a kept object would bring it.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = (T)this;
            Init();
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    public virtual void Init()
    {
    }
}
