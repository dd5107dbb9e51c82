/*
 * Same find-or-create lookup for Photon.MonoBehaviour types: the first T found is cached until it
 * becomes null, with no duplicate or inactive check, and Awake is an empty virtual hook for
 * subclasses.
 */
using UnityEngine;

public class SingletonPhoton<T> : Photon.MonoBehaviour where T : Photon.MonoBehaviour
{
    static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                if (_instance == null)
                {
                    GameObject fakeInstance = new GameObject();
                    _instance = fakeInstance.AddComponent<T>();
                    fakeInstance.name = EncryptManager.decode("SxwEQAQEDBcEC0cO") + typeof(T).ToString();
                }
            }
            return _instance;
        }
    }
    public virtual void Awake()
    {
    }
}
