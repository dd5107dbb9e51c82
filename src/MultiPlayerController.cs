using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Versus over Photon: finds a room for two, shares the wave data made by the master, and keeps
/// the peer's wave, time in wave and life as its RPCs arrive.
/// </summary>
public class MultiPlayerController : SingletonPhoton<MultiPlayerController> {
	public bool peerLoadDone;
	public int timeInWave;
	public int life = 3;
	public int wave;
	private int[] dataWave;
	private bool findMatch;

	public override void Awake () {
		DontDestroyOnLoad (gameObject);
	}

	public void ConnectToServer () {
		if (!PhotonNetwork.connected) {
			PhotonNetwork.ConnectUsingSettings ("1.0");
		}
	}

	public bool IsConnect () {
		return PhotonNetwork.connected;
	}

	/// <summary>
	/// The stake (in thousands) is kept by the caller in ItemManager.goldMulti; any open room is
	/// joined.
	/// </summary>
	public void StartMultiPlayerGame (int stake) {
		peerLoadDone = false;
		timeInWave = 0;
		life = 3;
		wave = 0;
		dataWave = null;
		findMatch = true;
		// A room left from the last match is left first; the search goes on in OnConnectedToMaster.
		if (PhotonNetwork.inRoom) {
			PhotonNetwork.LeaveRoom ();
		} else {
			PhotonNetwork.JoinRandomRoom ();
		}
	}

	public int[] getDataWave () {
		return dataWave;
	}

	public void SendWave (int wave) {
		photonView.RPC ("ReceiveWave", PhotonTargets.Others, wave);
	}

	public void SendTimeInWave (int time) {
		photonView.RPC ("ReceiveTimeInWave", PhotonTargets.Others, time);
	}

	public void SendLife (int life) {
		photonView.RPC ("ReceiveLife", PhotonTargets.Others, life);
	}

	public void SendLoadDone () {
		photonView.RPC ("ReceiveLoadDone", PhotonTargets.Others);
	}

	[PunRPC]
	public void ReceiveWave (int wave) {
		this.wave = wave;
	}

	[PunRPC]
	public void ReceiveTimeInWave (int time) {
		timeInWave = time;
	}

	[PunRPC]
	public void ReceiveLife (int life) {
		this.life = life;
	}

	[PunRPC]
	public void ReceiveLoadDone () {
		peerLoadDone = true;
	}

	[PunRPC]
	public void ReceiveDataWave (int[] data) {
		dataWave = data;
		Singleton<MultiChoseLevel>.Instance.StartRound ();
	}

	void OnConnectedToMaster () {
		if (findMatch) {
			PhotonNetwork.JoinRandomRoom ();
		}
	}

	void OnPhotonRandomJoinFailed (object[] codeAndMsg) {
		PhotonNetwork.CreateRoom (null, new RoomOptions () { MaxPlayers = 2 }, null);
	}

	void OnJoinedRoom () {
		findMatch = false;
		CheckRoomFull ();
	}

	void OnPhotonPlayerConnected (PhotonPlayer newPlayer) {
		CheckRoomFull ();
	}

	void OnPhotonPlayerDisconnected (PhotonPlayer otherPlayer) {
		life = 0;
	}

	/// <summary>
	/// With two players the master makes the wave data, sends it and starts; the other side starts
	/// in ReceiveDataWave.
	/// </summary>
	private void CheckRoomFull () {
		if (PhotonNetwork.room.PlayerCount < 2 || !PhotonNetwork.isMasterClient) {
			return;
		}

		// LevelManager reads arr[0..3] as wave numbers, arr[4..8] as level offsets 1..4 (tier k plays
		// levels 4k+1 to 4k+4) and arr[9 + boss / 10] as the boss variant; 20 entries cover bosses up to 109.
		dataWave = new int[20];
		for (int k = 0; k < dataWave.Length; k++) {
			if (k < 4) {
				dataWave[k] = Random.Range (1, 6);
			} else if (k < 9) {
				dataWave[k] = Random.Range (1, 5);
			} else {
				dataWave[k] = Random.Range (1, 4);
			}
		}

		photonView.RPC ("ReceiveDataWave", PhotonTargets.Others, dataWave);
		Singleton<MultiChoseLevel>.Instance.StartRound ();
	}
}
