/*
 * Home-screen button handlers: StartGame loads the scene named by a decoded string, while
 * LeaderBoard and InviteFB forward to the GPSManager and FBManager singletons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonHomeController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void StartGame()
    {
        SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
    }
    public void Setting()
    {

    }
    public void LeaderBoard()
    {
        SingletonGame<GPSManager>.Instance.AuthenticateAndShowLeaderBoard();
    }
    public void InviteFB()
    {
        SingletonGame<FBManager>.Instance.InviteFriend();
    }
}
