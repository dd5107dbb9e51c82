/*
 * Routes spawn and despawn calls to a pool in PoolManager.Pools chosen by POOL_KEY, unless a
 * caller passes another key, and returns the spawned transform or a component of type T taken from
 * it. Despawning acts only on objects whose GameObject is active, so a second despawn of the same
 * object does nothing.
 */
using UnityEngine;

public static class PoolUtils
{
	/// <summary>
	/// Static and writable, so assigning it redirects every call below that takes no explicit key.
	/// </summary>
	public static string POOL_KEY = EncryptManager.decode("MwACQhA=");

	public static T Spawn<T> (Transform transform, Vector3 position, Quaternion rotation)
		where T : Component
	{
		return PoolManager.Pools[POOL_KEY].Spawn (transform, position, rotation).GetComponent<T> ();
	}

	public static T Spawn<T> (string prefabName, Vector3 position, Quaternion rotation, string poolkey = null)
		where T : Component
	{
		if (poolkey != null) {
			return PoolManager.Pools[poolkey].Spawn (prefabName, position, rotation).GetComponent<T> ();
		}
		return PoolManager.Pools[POOL_KEY].Spawn (prefabName, position, rotation).GetComponent<T> ();
	}

	public static Transform Spawn (string prefabName, Vector3 position, Quaternion rotation)
	{
		return PoolManager.Pools[POOL_KEY].Spawn (prefabName, position, rotation);
	}

	public static Transform Spawn (Transform transform, Vector3 position, Quaternion rotation)
	{
		return PoolManager.Pools[POOL_KEY].Spawn (transform, position, rotation);
	}

	public static void Despawn (Transform transform, bool resetParent = false)
	{
		if (transform.gameObject.activeSelf) {
			if (resetParent) {
				transform.parent = PoolManager.Pools[POOL_KEY].transform;
				
			}
			PoolManager.Pools[POOL_KEY].Despawn (transform);
		}
	}

	public static void Despawn (Transform transform, float time)
	{
		if (transform.gameObject.activeSelf) {
			PoolManager.Pools[POOL_KEY].Despawn (transform, time);
		}
	}
}
