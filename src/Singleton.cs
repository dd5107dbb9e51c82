/*
 * Finds T in the scene on demand and caches it, searching again whenever the cache is null or its
 * GameObject is inactive. With several matches it keeps the last active one in the list; with none
 * it adds T to a new GameObject named by a decoded prefix plus the type name.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;
	public static T Instance
	{
        get
        {
            if (_instance == null || (!_instance.gameObject.activeSelf))
			{
                _instance = (T)FindObjectOfType(typeof(T));
                if (FindObjectsOfType(typeof(T)).Length > 1)
				{
                    Object[] objs = FindObjectsOfType(typeof(T));
                    for (int i=0; i<objs.Length; i++)
                    {
                        if (((T)objs[i]).gameObject.activeSelf)
                            _instance = (T)objs[i];
                    }
                    return _instance;
                }
                if (_instance == null)
				{
					GameObject fakeInstance = new GameObject ();
					_instance=fakeInstance.AddComponent<T> ();
                    fakeInstance.name = EncryptManager.decode("SxwEQAQEDBcEC0cO") + typeof(T).ToString();
                }

			}
			return _instance;
		}
	}
	public virtual void Awake(){
	}
}
