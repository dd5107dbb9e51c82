/*
 * Reacts to the Escape key on release, once per press, in the way chosen by type. Type 0 asks for
 * confirmation before quitting, but only when obj is assigned and inactive. Type 1 loads the scene
 * named by the decoded string. Type 2 hides obj and shows obj2, so both must be assigned. Types 3
 * to 5 do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EventBackButton : MonoBehaviour
{
    public int type;
    public GameObject obj;
    public GameObject obj2;

    void Start()
    {

    }

    
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            switch (type)
            {
                case 0:
                    if (obj !=null)
                    {
                        if (!obj.activeSelf)
                        {
                            Singleton<DialogConfirm>.Instance.Show("Do you want to quit \n the game?", () =>
                            {
                                Application.Quit();
                            }, null);
                        }
                    }
                    break;
                case 1:
                    SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
                    break;
                case 2:
                    obj.SetActive(false);
                    obj2.SetActive(true);
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
            }
        }
    }
}
