/*
 * On each enable shows the locally saved best score (0 if none), starts the leaderboard fetch and
 * fills the rows with placeholders; Update waits for the fetch to finish, then parses it once.
 */
using UnityEngine;
using System.Globalization;

public class GUIScoreMenu : GUIMenuSet {

	public TextMesh Score;
	
	private bool _updating;

	public TextMesh[] Names;
	public TextMesh[] Scores;

	public void OnEnable () {		
		_updating = true;

		Score.text = PlayerPrefs.GetInt("bestScore",0).ToString(CultureInfo.InvariantCulture);
		StartCoroutine(ScoreManager.Instance.GetScores());

		foreach( TextMesh name in Names ) {
			name.text = "Loading";
		}		
		
		foreach( TextMesh score in Scores ) {
			score.text = "...";
		}

	}

	public void Update() {
		if( _updating && !ScoreManager.Instance.Processing ) {
			Debug.Log("COMPLETED GETTING SCORES");
			
			_updating = false;
			
			string[] list = ScoreManager.Instance.BestPlayers.Split('\n');
			int index = 0;
			
			foreach( string str in list ) {
				string[] first = str.Split('-');
				Debug.Log(str);

				// Each line must split into exactly a name and a score on one dash; other lines
				// are skipped without taking a row.
				if( first.Length == 2 ) {
					Names[index].text = first[0];
					Scores[index].text = first[1];
					index ++;
				}
			}
						
		}
	}


}
