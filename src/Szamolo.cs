/*
 * Holds state shared through the PlayerScore object: eredmeny is the running score and max_Health
 * the player's current health, both read and written by Player, enemies and the boss. Each frame
 * it loads PlayerScorePref into PlayerScore and, if ScoreText is assigned, shows it there and on
 * the PlayerScore object's GUIText.
 */
using UnityEngine;

public class Szamolo : MonoBehaviour {
	
	public int eredmeny = 0;

	public int SceneID;
	public int NextSceneID;
	
	public int NextSceneStart = 0;
	
	public string NewSceneStr;
	
	/// <summary>
	/// Used as current health, not a ceiling; 9 matches the HealthBox cap in Player.
	/// </summary>
	public float max_Health = 9;
	
	public int PlayerScore;
	
	public int DeathEnemy;
	
	public GUIText ScoreText;
	
	public int EnemyBoss01Health = 20;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Score
		PlayerScore = PlayerPrefs.GetInt ("PlayerScorePref");
		
		if (ScoreText != null ) {
			ScoreText.text = PlayerScore.ToString();
			GameObject.Find ("PlayerScore").GetComponent<GUIText> ().text = PlayerScore.ToString ();
		}
	}
}
