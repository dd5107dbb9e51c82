// Stand-in for the Firebase service wrapper: initialisation answers on the next frame (plain C#, no service).
using System;
using UnityEngine;

public class FirebaseManager
{
    static FirebaseManager instance;

    public static FirebaseManager GetSharedInstance()
    {
        if (instance == null)
            instance = new FirebaseManager();
        return instance;
    }

    public void InitFirebase(Action callback)
    {
        if (callback != null)
            Engine.NextFrame(callback);
    }
}
