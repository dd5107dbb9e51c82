using UnityEngine;

/// <summary>
/// Enemy mover settings: path name, speed and a start delay in seconds.
/// </summary>
public class EMovePathBezier : MonoBehaviour
{
    public string pathName;
    public float speed;
    public float delayStart;

    // Use this for initialization
    private void Start()
    {
        // A delay of 0 starts right away; any other value starts StartRun by name after delayStart
        // seconds.
        if (delayStart == 0)
            StartRun();
        else
            Invoke(EncryptManager.decode("MBsMXBc6HA0="), delayStart);
    }
	
    // Update is called once per frame
	void Update () {
		
	}

    private void StartRun() {
       
       
    }

}
