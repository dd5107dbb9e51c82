/*
 * Fills the local player's profile card from the platform's local user: a name cut to nine
 * characters, combat power times ten, the win/loss percent and an avatar sprite made from the
 * user's image. Clearing ItemManager.isLoadingMulti ends the flag LoadingController raises when it
 * starts the multiplayer load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MultiLocalProfile : MonoBehaviour {
	public TextMesh nameLocal, cp, wlPercent;
	public SpriteRenderer avata;

	// Use this for initialization
	void Start () {
		string userName = Social.localUser.userName;

		// A 12-character name shows its first 9 characters; 9 or fewer show whole.
		if (userName.Length > 9) {
			nameLocal.text = userName.Substring(0, 9);
		} else {
			nameLocal.text = userName;
		}

		cp.text = (ItemManager.combatPower * 10) + string.Empty;
		wlPercent.text = Singleton<ItemManager>.Instance.GetWLPercent() + "%";
		// The sprite takes the 32 by 32 area at the image's lower-left corner, pivoted at its
		// centre.
		avata.sprite = Sprite.Create(Social.localUser.image, new Rect(0, 0, 32, 32), new Vector2(.5f, .5f));

		ItemManager.isLoadingMulti = false;
	}

	private IEnumerator LoadImage(string AvatarURL){
		Texture2D avatarTexture;

		// A null or empty URL and a failed download both fall back to Texture2D.blackTexture.
		if (!string.IsNullOrEmpty(AvatarURL)){
			WWW www = new WWW(AvatarURL);
			while (!www.isDone) {
				yield return null;
			}
			if (www.error == null){
				avatarTexture = www.texture;  
			} else {
				avatarTexture = Texture2D.blackTexture;
				Debug.Log("Error downloading image: " + www.error);
			}
		} else {
			Debug.Log("No URL found.");
			avatarTexture = Texture2D.blackTexture;
		}

		avata.sprite = Sprite.Create(avatarTexture, new Rect(0, 0, 96, 96), new Vector2(0.5f, 0.5f));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
