/*
 * Keeps two roll counts for one frame and resums the total on every SetScore; a total of ten marks
 * a strike when it comes on roll 0 and a spare otherwise, and neither flag is ever cleared.
 */
using UnityEngine;

public class FrameScore 
{
	public FrameScore() {
		_strike = false;
		_spare = false;
		_totalScore = 0;
		_score = new int[2];
	}
	
    private int[] _score;

    private bool _strike;

    private bool _spare;

    private int _totalScore;

    public int TotalScore {
        get { return _totalScore; }
    }

    public bool Strike {
        get { return _strike; }
    }

    public bool Spare {
        get { return _spare; }
    }

    public void SetScore( int roll, int value )
    {
       	_score[roll] = value;

		_totalScore = 0;
		foreach( int score in _score ) {
			_totalScore += score;
		}

        if( TotalScore == 10 ) {
            if( roll == 0 ) {
                _strike = true;
            } else {
                _spare = true; 
            }
        }
    }  
}
