/*
 * Keeps a running total, zeroed at Start; AddPoint refreshes the TextMesh, but direct writes to
 * score need UpdateScore.
 */
using UnityEngine;

public class Score : Singleton<Score> {
	public int score;
	public TextMesh mesh;
	// Use this for initialization
	void Start () {
		score = 0;
		mesh.text = score + string.Empty;
	}

	void Update () {
	}
	public void UpdateScore(){
		mesh.text = score + string.Empty;
	}

	public void AddPoint(int point){
		score += point;
		UpdateScore ();
	}
}
