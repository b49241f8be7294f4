/*
 * Shows one frame's rolls as text marks and keeps their counts, one slot per shot text, so a cell
 * with three texts takes three rolls. Reset, run from Awake, blanks the texts and reallocates the
 * counts, and SetScore resums them on every call to pick X, /, - or a digit for the new roll.
 */
using UnityEngine;

public class GUIScoreCell : GUIElement {

	[SerializeField] protected TextMesh[] ShotText;
	[SerializeField] protected TextMesh ScoreText;

	private int[] _score;
	private int _totalScore;
	private bool _strike;
	private bool _spare;

	public TextMesh[] Text { get { return ShotText; } }

	public int[] Score { get { return _score; } }
	public int TotalScore { get { return _totalScore; } } 
	public bool Strike { get { return _strike; } } 
	public bool Spare { get { return _spare; } } 

	public void Awake() {
		Reset();
	}

	public void Reset() {
		foreach (TextMesh _text in ShotText) {
			_text.text = string.Empty; 	
		}

		ScoreText.text = string.Empty; 	

		_score = new int[ShotText.Length];
		_totalScore = 0;
		_strike = false;
		_spare = false;
	}

	public void SetTotal( int value ) {
		ScoreText.text = ConvertIntToString(value);
	}

	public void SetScore( int shot , int value ) {
		_score[shot] = value;

		_totalScore = 0;
		foreach (int score in _score) {
			_totalScore += score;
		}

		// Capped at 30, the most a last frame can hold, e.g. 10 + 10 + 10.
		_totalScore = Mathf.Min(_totalScore,30);

		// Ten is a strike only on a full rack: the first roll, or in the last frame after a strike or a spare.
		if( value == 10 && (shot == 0 || _score[shot - 1] == 10 || (shot == 2 && _score[0] < 10 && _score[0] + _score[1] == 10)) ) {	
			_strike = true;
			ShotText[shot].text = "X";
			ScoreText.text = ConvertIntToString(_totalScore);		
		}
		else if( shot == 2 ) {
			// In a last frame of 10, 3, 7 the second and third rolls make ten, so the third shows
			// /.
			if( _score[0] == 10 && _score[1] + _score[2] == 10 ) { // special case
				ShotText[shot].text = "/";
			}
			else {
				ShotText[shot].text = value == 0 ? "-" : ConvertIntToString(value);
			}
		}
		else if( _totalScore == 10 && _score[0] < 10 ) {
			ShotText[shot].text = "/";
			_spare = true;
		} 
		else {
			ShotText[shot].text = value == 0 ? "-" : ConvertIntToString(value);
		}
	}
}
