using UnityEngine;


/// <summary>
/// Keeps this object alive when scenes change.
/// </summary>
public class DontDesTroyObject : MonoBehaviour
{
    

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
