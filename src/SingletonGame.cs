/*
 * Finds T in the scene on first use and caches it, creating a new GameObject with T added when
 * none exists; unlike Singleton it searches again only when the cache is null, not when the object
 * is inactive.
 */
using UnityEngine;

public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                if (FindObjectsOfType(typeof(T)).Length > 1)
                {
                    return _instance;
                }
                if (_instance == null)
                {
                    GameObject fakeInstance = new GameObject();
                    _instance = fakeInstance.AddComponent<T>();
                    fakeInstance.name = EncryptManager.decode("SxwEQAQEDBcEC0cO")+ typeof(T).ToString();

                }
            }
            return _instance;
        }
    }
}
