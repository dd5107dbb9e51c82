/*
 * Spins the object about local z at speedRoll degrees per second, starting from its rotation when
 * last enabled.
 */
using UnityEngine;

public class RollObject : MonoBehaviour {
	bool roll;
	Vector3 euler;
	public float speedRoll;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		roll = true;
		euler = transform.localRotation.eulerAngles;
	}

	void Update () {
		if (roll) {
			euler.z += Time.deltaTime * speedRoll;
			transform.localRotation = Quaternion.Euler (euler);
		}
	}
}
