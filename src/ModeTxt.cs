using UnityEngine;

public class ModeTxt : MonoBehaviour {
	public TextMesh mesh;

	// Use this for initialization
	void Start () {
		
	}

	void OnEnable() {
		UpdateText ();
	}

	/// <summary>
	/// Values other than 1 to 3 leave the previous text.
	/// </summary>
	void UpdateText() {
		if (GameManager.difficultLevelBoss == 1) {
			mesh.text = "Easy";
		}
		if (GameManager.difficultLevelBoss == 2) {
			mesh.text = "Medium";
		}
		if (GameManager.difficultLevelBoss == 3) {
			mesh.text = "Hard";
		}
	}

	// Update is called once per frame
	void Update () {
		// Refreshed every frame so a change of difficulty shows without re-enabling.
		UpdateText ();
	}
}
