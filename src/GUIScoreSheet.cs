using UnityEngine;

/// <summary>
/// One player's sheet. It keeps a running total over the frame cells, using the usual ten-pin bonus
/// rules.
/// </summary>
public class GUIScoreSheet : GUIElement {

	[SerializeField]
	private GUIScoreCell[] _cells;

	[SerializeField]
	private TextMesh _name;

	[SerializeField]
	private TextMesh _totalScore;

	private TextMesh[] _scoreTexts;
	private int _score = 0;

	public int TotalScore { get { return _score; } } 

	public void OnEnable() {

		// 21 is the most roll slots a game can have: nine frames of two rolls plus three in the
		// last frame.
		_scoreTexts = new TextMesh[21];

		int index = 0;
		foreach( GUIScoreCell cell in _cells ) {
			foreach( TextMesh text in cell.Text ) {
				_scoreTexts[index++] = text;
			}
		}
	}

	public void SetName( string n) {
		_name.text = n;
	}

	/// <summary>
	/// For a strike, this adds the strike and the next two rolls; strikes counts those three rolls.
	/// A spare adds the next frame's first roll.
	/// </summary>
	private int GetRoundScore( int round ) {
		int score = 0;
		int strikes = 0;

		if( _cells[round].Strike ) {
					
			// check for strikes in sequence
			for( int i=round;i<_cells.Length;i++ ) {
				// In the last frame, the rolls are counted one at a time, so a strike there can
				// only draw on that frame's own extra rolls.
				if( i == _cells.Length - 1 ) {
					for( int j=0; j<3;j++) {
						if( strikes>=3 ) {
							break;
						}
						
						strikes++;
						score += _cells[i].Score[j]; 
					}
				}
				else {
					if( strikes >= 3 ) {
						break;
					} 
				
					// A frame that is not a strike gives both rolls, or only its first when one is owed.
					score += strikes == 2 ? _cells[i].Score[0] : _cells[i].TotalScore;
					
					if( _cells[i].Strike ) {
						strikes ++; 
					} 
					else {
						break;
					}
				}		
			}
		}
		else if( _cells[round].Spare ) {
			score = _cells[round].TotalScore; 
			
		    if( round < _cells.Length -1 ) {
				score += _cells[round + 1].Score[0];
			}
		}
		else {
			score = _cells[round].TotalScore;
		}

		return score;
	}

	public void SetScore( int round , int shot, int score ) {

		if( round <= 9 ) {
			_cells[round].SetScore(shot, score);
		}
		else if( round == 10 ) {
			if( _cells[9].Score[0] == 10 ) {
				_cells[9].SetScore(shot +1, score); 	
			}
			else {
				_cells[9].SetScore(shot +2, score); 	
			}
			round = 9;
		}
		else if( round == 11 ) {
			_cells[9].SetScore(shot +2 , score); 	
			round = 9;
		}

		_score = 0;
		// Every frame total up to the current round is worked out again, because later rolls
		// change the bonuses of earlier frames.
		for( int i=0;i<=round;i++ ) {
			_score += GetRoundScore(i);
			_cells[i].SetTotal(_score);
		}

		_totalScore.text = ConvertIntToString(_score);
	}

	public void Awake() {
		Reset();
	}

	public void Reset() {
		_score = 0;
		_totalScore.text = string.Empty; 

		foreach( GUIScoreCell cell in _cells ) {
			cell.Reset();
		}		
	}
}
