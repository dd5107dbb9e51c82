using DG.Tweening;
using UnityEngine;

public class BossMove : MonoBehaviour
{
    public Transform startPoint;
    public float speed;
    public float coutMove;

    private float rightX; // điểm chuyển động
    private float leftX; // điểm chuyển động
    // Start is called before the first frame update
    void Start()
    {
        // Speed is the entry tween duration in seconds, not a rate; 0 falls back to 3.
        if (speed == 0)
            speed = 3;

        rightX = startPoint.position.x + coutMove;
        leftX = startPoint.position.x - coutMove;

        transform.DOMove(startPoint.position, speed).SetEase(Ease.Linear).OnComplete(Move);
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// The first leg covers half the span in 3s and later legs the full span in 6s, so pace stays
    /// equal: coutMove 3 gives 1 unit/s.
    /// </summary>
    void Move()
    {
        transform.DOMoveX(rightX, 3f).SetEase(Ease.Linear).OnComplete(Move2);
    }
    void Move2()
    {
        transform.DOMoveX(leftX, 6f).SetEase(Ease.Linear).OnComplete(Move3);
    }
    void Move3()
    {
        transform.DOMoveX(rightX, 6f).SetEase(Ease.Linear).OnComplete(Move2);
    }


}
