// Stand-in for Photon PUN classic: PhotonView, PhotonTargets and [PunRPC]; an RPC to the others is recorded in PhotonNetwork.SentRpcs, not sent.
using System;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.inRoom)
        {
            Debug.Log("PhotonView: RPC " + methodName + " not sent, not in a room");
            return;
        }
        PhotonNetwork.SentRpcs.Add((methodName, parameters));
    }
}

public enum PhotonTargets { Others }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}
