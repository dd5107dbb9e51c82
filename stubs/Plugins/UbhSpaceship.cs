// Stand-in for the Uni Bullet Hell plug-in: UbhSpaceship and its Transform extension (built on the engine stand-in).
using UnityEngine;

public class UbhSpaceship : MonoBehaviour
{
    public GameObject explosionPrefab;

    // Puts a copy of the explosion prefab where the ship is.
    public void Explosion()
    {
        if (explosionPrefab != null)
            Instantiate(explosionPrefab, transform.position, transform.rotation);
    }
}

public static class UbhTransformExtensions
{
    public static void SetEulerAnglesZ(this Transform self, float z)
    {
        Vector3 angles = self.eulerAngles;
        angles.z = z;
        self.eulerAngles = angles;
    }
}
