/*
 * Once the SpawnEnemy on the same object reports startCheckEnd, or there is none, waits delayTime
 * and then moves the object with DOTween. Move slides to min first; StartMove then loops between
 * min and max on each enabled axis, or, with both axes set, hands over to AllMove, which keeps
 * heading for random corners.
 */
using UnityEngine;
using DG.Tweening;

public class MoveWave : MonoBehaviour {

	public float min;
	public float max;
	public float delayTime;
	public float speed;
	public bool moveX;
	public bool moveY;

	private SpawnEnemy spe;
	private bool checkMove;

	// Use this for initialization
	void Start () {
		spe = GetComponent<SpawnEnemy> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (spe == null || spe.startCheckEnd) {
			if (!checkMove) {
				checkMove = true;
				// checkMove makes the delayed Move happen once, although Update keeps seeing the
				// condition.
				Invoke(EncryptManager.decode("LgAbSw=="), delayTime);
			}
		}
	}

	void Move() {
		if (moveX) {
			transform.DOLocalMoveX (min, speed).OnComplete (StartMove).SetEase(Ease.Linear);
		}

		if (moveY) {
			// With moveX set too, only the X tween goes on to StartMove.
			transform.DOLocalMoveY (min, speed).OnComplete (moveX ? null : StartMove).SetEase(Ease.Linear);
		}
	}

	void StartMove() {
		if (moveX && moveY) {
			AllMove();
			return;
		}
		if (moveX) {
			// speed is a duration in seconds: the first leg takes speed, and each full min-to-max
			// pass takes speed * 2.
			transform.DOLocalMoveX (max, speed * 2f).SetEase(Ease.Linear).SetLoops(1000, LoopType.Yoyo);
		}

		if (moveY) {
			transform.DOLocalMoveY (max, speed * 2f).SetEase(Ease.Linear).SetLoops(1000, LoopType.Yoyo);
		}
	}

	void AllMove() {
		int rand_x = Random.Range (0, 2);

		// The chain continues through the X tween's OnComplete; the Y tween has the same duration,
		// so both end together before the next random pick.
		transform.DOLocalMoveX (rand_x == 1? max : min, speed * 2f).SetEase (Ease.Linear).
			OnComplete (AllMove);

		int rand_y = Random.Range (0, 2);

		transform.DOLocalMoveY (rand_y == 1? max : min, speed * 2f).SetEase (Ease.Linear);
	}
}
