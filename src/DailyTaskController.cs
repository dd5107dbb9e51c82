using UnityEngine;

/// <summary>
/// Shows the daily task badge when a reward tier is waiting.
/// </summary>
public class DailyTaskController : MonoBehaviour
{
    public GameObject notification;
	// Use this for initialization
	void Start ()
    {
        // Reads the static totals, so DailyTaskManager must have loaded them first.
        notification.SetActive(DailyTaskManager.GetNotifiCation());
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
