using UnityEngine;

/// <summary>
/// Returns a pooled effect to the pool after time seconds.
/// </summary>
public class EffectRelease : MonoBehaviour {
    public float time = 1;
    float timeLeft;
    // Use this for initialization
    void Start () {
        timeLeft = time;
	}
	
	// Update is called once per frame
	void Update () {
        timeLeft -= Time.deltaTime;
        if (timeLeft < 0){
            Destroy();

        }
	}

    void Destroy(){
        // The timer is reset before despawning so a reused instance runs for its full time again.
        timeLeft = time;
        PoolUtils.Despawn(transform, false);
    }
}
