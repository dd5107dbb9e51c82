/*
 * On Start, gives the object's renderer the configured sorting layer and order, and with a
 * positive timeLife schedules a method by decoded name after that many seconds; Des destroys the
 * object unless dontDes is set.
 */
using UnityEngine;

public class SetLayer : MonoBehaviour {
	public int orderLayer;
	public string layerName;
	public float timeLife;
	public bool dontDes;
	void Start () {

		if (GetComponent<ParticleSystem>() != null) {
			GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = layerName;
			GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = orderLayer;
		} else {
			GetComponent<Renderer>().sortingLayerName = layerName;
			GetComponent<Renderer>().sortingOrder = orderLayer;
		} 
		if(timeLife>0)
			Invoke(EncryptManager.decode("Jwoe"),timeLife);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Des(){
		if (dontDes)
			return;
		Destroy (gameObject);
	}
}
