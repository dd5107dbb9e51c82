// Stand-in for Photon PUN classic: PhotonNetwork, Room, RoomOptions, TypedLobby, PhotonPlayer; a game server where the only other client is one a test brings in.
using System.Collections.Generic;
using UnityEngine;

public static class PhotonNetwork
{
    public static bool connected { get; private set; }
    public static Room room { get; private set; }
    public static bool inRoom { get { return room != null; } }
    public static bool isMasterClient { get; private set; }
    // RPCs sent to the other player, in order (method name and arguments), for a test to read.
    public static readonly List<(string method, object[] args)> SentRpcs = new List<(string method, object[] args)>();

    static bool busy, peerRoomOpen;
    static PhotonPlayer peer;

    static PhotonNetwork()
    {
        Engine.Resetting += () =>
        {
            connected = busy = peerRoomOpen = isMasterClient = false;
            room = null;
            peer = null;
            SentRpcs.Clear();
        };
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connected || busy) return false;
        Answer(() => connected = true, "OnConnectedToMaster");
        return true;
    }

    // Fails when no room is open, which is always unless a test opened the peer's room.
    public static bool JoinRandomRoom()
    {
        if (!connected || busy || inRoom) return false;
        busy = true;
        Engine.NextFrame(() =>
        {
            busy = false;
            if (!peerRoomOpen)
            {
                Callback("OnPhotonRandomJoinFailed", (object)new object[] { (short)32760, "No match found" });
                return;
            }
            peerRoomOpen = false;
            room = new Room { MaxPlayers = 2, PlayerCount = 2 };
            peer = new PhotonPlayer();
            isMasterClient = false;
            Callback("OnJoinedRoom");
        });
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!connected || busy || inRoom) return false;
        Answer(() =>
        {
            room = new Room { MaxPlayers = roomOptions.MaxPlayers, PlayerCount = 1 };
            isMasterClient = true;
        }, "OnJoinedRoom");
        return true;
    }

    // Back to the master server: OnConnectedToMaster on the next frame.
    public static bool LeaveRoom()
    {
        if (!inRoom || busy) return false;
        room = null;
        peer = null;
        isMasterClient = false;
        Answer(() => { }, "OnConnectedToMaster");
        return true;
    }

    // Test: the other player joins the local player's room.
    public static void StandInPeerJoins()
    {
        if (!inRoom || peer != null || room.PlayerCount >= room.MaxPlayers) return;
        peer = new PhotonPlayer();
        room.PlayerCount++;
        Callback("OnPhotonPlayerConnected", peer);
    }

    // Test: the other player waits in an open room of two; the next JoinRandomRoom joins it and the other player is master.
    public static void StandInPeerOpensRoom()
    {
        peerRoomOpen = true;
    }

    // Test: the other player leaves the room; the local player becomes master.
    public static void StandInPeerLeaves()
    {
        if (peer == null) return;
        PhotonPlayer left = peer;
        peer = null;
        room.PlayerCount--;
        isMasterClient = true;
        Callback("OnPhotonPlayerDisconnected", left);
    }

    static void Answer(System.Action change, string callback)
    {
        busy = true;
        Engine.NextFrame(() =>
        {
            busy = false;
            change();
            Callback(callback);
        });
    }

    // As PUN: the callback goes to every Photon.MonoBehaviour on an active object that has a method of that name.
    static void Callback(string name, params object[] args)
    {
        foreach (Photon.MonoBehaviour b in Object.FindObjectsOfType(typeof(Photon.MonoBehaviour)))
            Engine.Call(b, name, args.Length == 0 ? null : args);
    }
}

public class Room
{
    public int PlayerCount { get; internal set; }
    public int MaxPlayers { get; internal set; }
}

public class RoomOptions
{
    public byte MaxPlayers;
}

public class TypedLobby
{
}

public class PhotonPlayer
{
}
