/*
 * Exposes the first awakened component of each subclass as Instance; later ones leave it
 * unchanged. Subclasses that override Awake must call base.Awake.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T Instance
    {
        get;
        private set;
    }

    protected virtual void Awake()
    {
        if (Instance == null)
        {
            Instance = (T)this;
        }
        else
        {
        }
    }
}
