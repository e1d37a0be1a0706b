using UnityEngine;

/// <summary>
/// One component per type, made on a GameObject of its own the first time it is asked for.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T inst;

    public static T Inst
    {
        get
        {
            if (inst == null)
            {
                inst = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return inst;
        }
    }
}
