using UnityEngine;

public class RollObject : MonoBehaviour {
	bool roll;
	Vector3 tmp;
	public float speedRoll;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Every enable restarts from the current rotation, so pooled objects keep spinning from where
	/// they are.
	/// </summary>
	void OnEnable(){
		roll = true;
		tmp = transform.localRotation.eulerAngles;
	}

	void Update () {
		if (roll) {
			// speedRoll is in degrees per second around z.
			tmp.z += Time.deltaTime * speedRoll;
			transform.localRotation = Quaternion.Euler (tmp);
		}
	}
}
