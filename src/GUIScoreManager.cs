/*
 * Forwards scores, names and resets to one score sheet per player, choosing the sheet by index in
 * the serialized array; GetScore and GetPosition read that sheet's running total and vertical
 * world position.
 */
using UnityEngine;

public class GUIScoreManager : GUIElement {

	[SerializeField]
	private GUIScoreSheet[] _guiScoreSheet;

	public void SetScore( int player, int round , int shot, int score ) {
		_guiScoreSheet[player].SetScore(round,shot,score);
	}

	public int GetScore( int index ) {
		return _guiScoreSheet[index].TotalScore;
	}

	public float GetPosition( int index ) {
		return _guiScoreSheet[index].position.y;
	}

	public void SetName( int index , string str ) {
		_guiScoreSheet[index].SetName(str);
	}

	public void Reset() {
		foreach( GUIScoreSheet sheet in _guiScoreSheet) {
			sheet.Reset();
		}
	}
}
