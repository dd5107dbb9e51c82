using UnityEngine;
using DG.Tweening;

/// <summary>
/// Drifts with random sideways steps of one unit, each lasting 2 to 2.5 seconds, while slowly
/// rotating.
/// </summary>
public class ChickenHair : MonoBehaviour {
    public float timeChangeTrend;
    public float angleTrend;
    public float speedMove;
    float time;
    int prevDir;
    int curDir;
    int nextDir;
    // Use this for initialization
    void Start () {
        AutoMove();
        EndRot();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void AutoMove()
    {
        // The Range arguments are floats, so the duration is any value in [2, 2.5].
        time = Random.Range(2, 2.5f);
        nextDir = Random.Range(0, 2);
        // Forces the next direction back inward when within 2 units of the ±3.6 bounds.
        if ((transform.position.x + 2) > 3.6f) nextDir = 0;
        if ((transform.position.x - 2) < -3.6f) nextDir = 1;
        // prevDir, curDir and nextDir are the previous, current and next directions (0 left, 1
        // right); the easing smooths turns, linear when all match.
        if (nextDir == curDir && prevDir == curDir)
        {
            // 2*curDir-1 maps direction 0 to -1 and 1 to +1.
            transform.DOMoveX(transform.position.x + (2 * curDir - 1), time).SetEase(Ease.Linear).OnComplete(EndMove);
        }
        if (nextDir == curDir && prevDir != curDir)
        {
            transform.DOMoveX(transform.position.x + (2 * curDir - 1), time).SetEase(Ease.InQuad).OnComplete(EndMove);
        }
        if (nextDir != curDir && prevDir != curDir)
        {
            transform.DOMoveX(transform.position.x + (2 * curDir - 1), time).SetEase(Ease.InOutQuad).OnComplete(EndMove);
        }
        if (nextDir != curDir && prevDir == curDir)
        {
            transform.DOMoveX(transform.position.x + (2 * curDir - 1), time).SetEase(Ease.OutQuad).OnComplete(EndMove);
        }
        // Vertical drift per step is mostly downward, from -2 to +0.1.
        transform.DOMoveY(transform.position.y + Random.Range(-2f, 0.1f), time).SetEase(Ease.Linear);

    }

    void EndMove()
    {

        // Shifts the direction history and starts the next step, so movement continues
        // indefinitely.
        prevDir = curDir;
        curDir = nextDir;
        AutoMove();
    }

    void EndRot()
    {
        // Called from Start after AutoMove, so time already holds the first duration; 1000 yoyo
        // loops.
        transform.DORotate(new Vector3(0, 0, -90), time).SetEase(Ease.Linear).SetLoops(1000, LoopType.Yoyo);
    }
}
