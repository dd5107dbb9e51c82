using UnityEngine;

/// <summary>
/// Returns a pooled effect to the pool after time seconds.
/// </summary>
public class EffectRelease : MonoBehaviour {
    public float time = 1;
    float time3;
    // Use this for initialization
    void Start () {
        time3 = time;
	}
	
	// Update is called once per frame
	void Update () {
        time3 -= Time.deltaTime;
        if (time3 < 0){
            Destroy();

        }
	}

    void Destroy(){
        // The timer is reset before despawning so a reused instance runs for its full time again.
        time3 = time;
        PoolUtils.Despawn(transform, false);
    }
}
