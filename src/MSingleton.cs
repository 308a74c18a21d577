using UnityEngine;

/// <summary>
/// Base of the managers: Instance is the component set in Awake, or the scene's one when not set yet
/// or destroyed.
/// </summary>
public class MSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<T>();
            return _instance;
        }
    }

    public virtual void Awake()
    {
        _instance = this as T;
    }
}
