/*
 * Gives each subclass a static Instance that is looked up lazily with FindObjectOfType and then
 * cached. Subclasses choose through dontDestroyOnLoad whether the object survives scene loads.
 */
using UnityEngine;

/// <summary>
/// シーンに1 つだけ存在する MonoBehaviour を、どこからでも参照できるようにするためのクラス
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    protected abstract bool dontDestroyOnLoad { get; }

    private static T instance;
    public static T Instance
    {
        get
        {
            // Unity's null check also treats a destroyed cached object as missing, so a new lookup
            // runs. If none is found, an error is logged and null is returned.
            if (!instance)
            {
                System.Type t = typeof(T);
                instance = (T)FindObjectOfType(t);
                if (!instance)
                {
                    Debug.LogError(t + " is nothing.");
                }
            }

            return instance;
        }
    }

    protected virtual void Awake()
    {
        // A second copy removes only this component, not its GameObject, and returns before the
        // persistence step.
        if (this != Instance)
        {
            Destroy(this);
            return;
        }

        if (dontDestroyOnLoad)
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
