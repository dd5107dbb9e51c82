using UnityEngine;

/// <summary>
/// Empty enemy shooting component; it has no behaviour.
/// </summary>
public class EShoot : MonoBehaviour
{
    
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
