/*
 * Falling egg that is destroyed below world y -7. Each hit by an object with the decoded tag
 * subtracts its BulletController damage and deactivates that object. At hp 0 or below, the egg
 * adds its points to the Score found by tag, spawns the chicken prefab and destroys itself.
 */
using UnityEngine;

public class EggController : MonoBehaviour {
    public GameObject chicken;
	public float speed;
    public float hp;
    public int point;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.down * Time.deltaTime * speed);
		if (transform.position.y <= -7) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D c) {
		if (c.gameObject.tag == EncryptManager.decode("ARoBQg==")) {
			var bullet = c.gameObject.GetComponent<BulletController> ();
			hp -= bullet.dmg;
			if (hp <= 0) {
				GameObject.FindGameObjectWithTag (EncryptManager.decode("MAwCXAY=")).GetComponent<Score>().AddPoint (point);
				Instantiate (chicken, transform.position, Quaternion.identity);
				Destroy (gameObject);
			}
			c.gameObject.SetActive (false);
		}
	}
}
