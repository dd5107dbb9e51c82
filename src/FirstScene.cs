/*
 * At start, calls InitFirebase and loads the LoadStart scene from inside the callback passed to
 * it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FirstScene : MonoBehaviour
{
    void Start()
    {
        Debug.Log("First screen ============");
        FirebaseManager.GetSharedInstance().InitFirebase(() =>
        {
            Debug.Log("callback ===============");
            SceneManager.LoadScene("LoadStart");
        });
    }

    private static Action ki;
}
