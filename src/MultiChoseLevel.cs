/*
 * Drives the mode menu: one offline button and three online buttons staking 1000, 3000 or 5000
 * gold. Offline play needs a saved "Level" of at least 4 and may offer to resume; online play
 * needs a "Level" of at least 5, a non-empty PVP user name, a server connection and enough gold,
 * checked in that order, each failure showing a DialogConfirm and stopping there. A passing online
 * click stores the stake in ItemManager.goldMulti, starts matchmaking and loads the match-finding
 * scene; StartRound later moves on to the multiplayer loading scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MultiChoseLevel : Singleton<MultiChoseLevel> {
	public EventClickButton btnOffline, btnOnline3000, btnOnline5000, btnOnline1000;
	public bool isStartMulti;

	private uint minOffponent = 1, maxOffponent = 2;
	private uint gameVar = 2;

	// Use this for initialization
	void Start () {
		// Button handlers are attached from a coroutine, so they are bound after Start rather than
		// inside it.
		StartCoroutine (ActiveClick ());
		Debug.Log(SingletonGame<GPSManager>.Instance.usernamePVP + "  name of Pvp");
		// With isStartMulti set, the menu opens the server connection as soon as it starts.
		if (isStartMulti) {
			SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
		}
	}

	private IEnumerator ActiveClick() {
		// A zero-second wait still yields, so the subscriptions run on a later frame.
		yield return new WaitForSeconds (0f);
		btnOffline.OnClickButton += HandleEventManagerOnClickOffline;
		btnOnline1000.OnClickButton += HandleEventManagerOnClickOnline1000;
		btnOnline3000.OnClickButton += HandleEventManagerOnClickOnline3000;
		btnOnline5000.OnClickButton += HandleEventManagerOnClickOnline5000;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void HandleEventManagerOnClickOffline ()
	{
		// GetInt returns 0 for a missing key, so a player with no saved progress is always stopped
		// here.
		if (PlayerPrefs.GetInt ("Level") < 4) { 
			ShowDialog ("Please pass 3 levels in\ncampaign mode fisrt!", ()=>{
				return;
			},()=>{
				return;
			});
			return;
		}
		// A stored flag of 1 offers a choice: Yes keeps the flag at 1 and loads the scene, No
		// clears it, sets DialogItemManager.check, clears relifeInlevel and loads the same scene.
		if (PlayerPrefs.GetInt ((EncryptManager.decode("MA4bSyQJBAY=")), 0) == 1) {
			ShowDialog ("You want to continue \n from the last quit ? ", () => {
				PlayerPrefs.SetInt (EncryptManager.decode("MA4bSyQJBAY="), 1);
				SceneManager.LoadScene (EncryptManager.decode("LwAMSgoGDiYFASJLABs="));
			},
				() => {
				DialogItemManager.check = true;
				PlayerPrefs.SetInt (EncryptManager.decode("MA4bSyQJBAY="), 0);
				GameManager.relifeInlevel = false;
				SceneManager.LoadScene (EncryptManager.decode("LwAMSgoGDiYFASJLABs="));
			});
		} else {
			// With no flag the click takes the same path as choosing No above.
			DialogItemManager.check = true;
			PlayerPrefs.SetInt (EncryptManager.decode("MA4bSyQJBAY="), 0);
			GameManager.relifeInlevel = false;
			SceneManager.LoadScene (EncryptManager.decode("LwAMSgoGDiYFASJLABs="));
		}
	}

	void HandleEventManagerOnClickOnline1000 ()
	{
		if (PlayerPrefs.GetInt ("Level") < 5) { 
			ShowDialog ("Please pass 4 levels in\ncampaign mode fisrt!", ()=>{
				return;
			},()=>{
				return;
			});
			return;
		}

		// Yes copies the platform user name in, but this click still ends here, so the player must
		// press the button again.
		if (SingletonGame<GPSManager>.Instance.usernamePVP == string.Empty) {
			ShowDialog("Please login \n GameCenter fisrt!", ()=>{
				SingletonGame<GPSManager>.Instance.usernamePVP = Social.localUser.userName;
			}, ()=>{
				return;
			});
			return;
		}

		// Both answers retry the connection; the click itself is dropped either way.
		if (!SingletonPhoton<MultiPlayerController>.Instance.IsConnect()) {
			ShowDialog("Check Internet \n connection!", ()=>{
				SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
			}, ()=>{
				SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
			});
			return;
		}

		// The stake is passed to matchmaking in thousands: 1000 gold gives 1.
		if (Singleton<GoldInapp>.Instance.CheckGold(1000)) {
			ItemManager.goldMulti = 1000; 
			SingletonPhoton<MultiPlayerController>.Instance.StartMultiPlayerGame (1);
			SceneManager.LoadScene("FindMatchMulti");
		} else {
			// Only Yes does anything here, opening the in-app purchase dialog; No passes null.
			ShowDialog("Not enough gold.\n Buy more?", ()=>{
				InApp();
			}, null);
		}
	}

	void HandleEventManagerOnClickOnline3000 ()
	{
		if (PlayerPrefs.GetInt ("Level") < 5) { 
			ShowDialog ("Please pass 4 levels in\ncampaign mode fisrt!", ()=>{
				return;
			},()=>{
				return;
			});
			return;
		}

		if (SingletonGame<GPSManager>.Instance.usernamePVP == string.Empty) {
			ShowDialog("Please login \n GameCenter fisrt!", ()=>{
				SingletonGame<GPSManager>.Instance.usernamePVP = Social.localUser.userName;
			}, ()=>{
				return;
			});
			return;
		}

		if (!SingletonPhoton<MultiPlayerController>.Instance.IsConnect()) {
			ShowDialog("Check Internet \n connection!", ()=>{
				SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
			}, ()=>{
				SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
			});
			return;
		}

		if (Singleton<GoldInapp>.Instance.CheckGold(3000)) {
			ItemManager.goldMulti = 3000; 
			SingletonPhoton<MultiPlayerController>.Instance.StartMultiPlayerGame (3);
			SceneManager.LoadScene("FindMatchMulti");
		} else {
			ShowDialog("Not enough gold.\n Buy more?", ()=>{
				InApp();
			}, null);
		}
	}

	void HandleEventManagerOnClickOnline5000 ()
	{
		if (PlayerPrefs.GetInt ("Level") < 5) { 
			ShowDialog ("Please pass 4 levels in\ncampaign mode fisrt!", ()=>{
				return;
			},()=>{
				return;
			});
			return;
		}

		if (SingletonGame<GPSManager>.Instance.usernamePVP == string.Empty) {
			ShowDialog("Please login \n GameCenter fisrt!", ()=>{
				SingletonGame<GPSManager>.Instance.usernamePVP = Social.localUser.userName;
			}, ()=>{
				return;
			});
			return;
		}

		if (!SingletonPhoton<MultiPlayerController>.Instance.IsConnect()) {
			ShowDialog("Check Internet \n connection!", ()=>{
				SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
			}, ()=>{
				SingletonPhoton<MultiPlayerController>.Instance.ConnectToServer();
			});
			return;
		}

		if (Singleton<GoldInapp>.Instance.CheckGold(5000)) {
			ItemManager.goldMulti = 5000;
			SingletonPhoton<MultiPlayerController>.Instance.StartMultiPlayerGame (5);
			SceneManager.LoadScene("FindMatchMulti");
		} else {
			ShowDialog("Not enough gold.\n Buy more?", ()=>{
				InApp();
			}, null);
		}
	}

	public void StartRound() {
		StartCoroutine (NextScene ());
	}

	/// <summary>
	/// Waits three seconds before loading the multiplayer loading scene.
	/// </summary>
	private IEnumerator NextScene() {
		yield return new WaitForSeconds (3f);
		SceneManager.LoadScene("LoadingEndLessMulti");
	}

	/// <summary>
	/// NoAction defaults to null, so callers may give only a Yes action.
	/// </summary>
	public void ShowDialog(string mes, Action YesAction, Action NoAction = null) {
		Singleton<DialogConfirm>.Instance.Show (mes, YesAction, NoAction);
	}

	public void InApp() {
		Singleton<DialogInapp>.Instance.Show (0);
	}
}
