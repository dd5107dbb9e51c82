using UnityEngine;

public class BossCampain : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Runs on any destruction, including scene unload, and always sets the state to Win.
    /// </summary>
    public void OnDestroy()
    {
        GameManager.state = GameManager.State.Win;
    }
}
