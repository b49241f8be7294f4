/*
 * Front end for the in-game GUI: it turns panels on and off for each GameState, passes names and
 * scores through to the score sheet, and places the winner stamp and best-score marker. Reset
 * hides the per-game elements and also resets the title, the player controls and the TapToSpin
 * button. Initialize and ResetScore both set _firstShot, so the help panel appears once, on the
 * next time the player GUI is shown.
 */
using UnityEngine;

public class GUIManager : MonoSingleton<GUIManager> {

	public GUIElement LaneScematic;
	public GUIElement SpinCircle;
	public GUIElement TapToSpin;
	public PinsGUI PinsGUI;
	public GUIScoreManager ScoreSheet;
	
	public GameObject GameGUI;
	public GameObject HelpGUI;

	public GameObject PauseButton;
	public GameObject Stamp;
	public GameObject Score;
	public GameObject RemoveAds;

	public GameObject BallGUI;
	
	/// <summary>
	/// True until ShowPlayerGUI(true) first runs after Initialize or ResetScore, and that call is
	/// the one that opens HelpGUI.
	/// </summary>
	private bool _firstShot;

	public override void Initialize() {

		_firstShot = true;
		Reset();
	
	}
	
	public void UpdatePins() {
		ShowPins(true);
		PinsGUI.UpdatePins();
	}

	public void SetPlayerName(int index, string s) {
		ScoreSheet.SetName(index,s);
	}

	public void SetState(GameState value) {
		Debug.Log("GUI SET STATE " + value);
		switch(value) {
			
		case GameState.BallSelect:
			GameGUI.SetActive(false);
			BallGUI.SetActive(true);
			break;
			
		case GameState.Wait:
			GameGUI.SetActive(true);
			ShowPins(false);
			Debug.Log("SHOW PINS FALSE");
			break;
		case GameState.Play:
		case GameState.Spin:
			GameGUI.SetActive(true);
			break;
			
		default:
			GameGUI.SetActive(false);
			BallGUI.SetActive(false);
			break;
		}
	}

	public int GetScore(int index) {
		return ScoreSheet.GetScore(index);
	}

	public void GetWinner(out int index, out int maxScore) {
		index = 0;
		maxScore = 0;
		
		// Only players 0 to 2 are checked. Because the comparison is strict, a tie keeps the lower
		// index, and if every score is 0 the result is index 0. For example, scores 120, 150 and
		// 150 give index 1 with 150.
		for(int i=0; i < 3; i++) {
			int score = ScoreSheet.GetScore(i);
			if(score > maxScore) {
				maxScore = score;
				index = i;
			}
		} 
	}
	
	public void SetBestScore(int index) {
		Debug.Log("SET BEST");
		Vector3 pos = Score.transform.position;
		// Rows are 90 units apart: index 0 puts the marker at y 45, index 1 at -45 and index 2 at
		// -135.
		pos.y = 45 - index * 90;
		Score.transform.position = pos;
		Score.SetActive(true);
	}

	public void SetWinner(int index) {
		Debug.Log("SET WINNER");
		Vector3 pos = Stamp.transform.position;
		pos.y = 45 - index * 90;
		Stamp.transform.position = pos;
		Stamp.SetActive(true);
	}

	public void UpdatePurchase() {
		// The button is hidden first so that it stays hidden when purchasing is not possible. It
		// is shown only when purchasing is possible and the user is not premium.
		RemoveAds.SetActive(false);
		
		if(StoreManager.Instance.CanPurchase) {
			RemoveAds.SetActive(!StoreManager.Instance.IsPremium);
			Debug.Log("IS PREMIUM " + StoreManager.Instance.IsPremium);
		}
	}

	public void Reset() {

		BallGUI.SetActive(false);
		
		Stamp.SetActive(false);
		Score.SetActive(false);
		ShowSwipeToSpin(false);
		ShowPlayerGUI(false);

		ScoreSheet.SetActive(false);
		
		GUITitleManager.Instance.Reset();
		GUIPlayerControls.Instance.Reset();
		TapToSpin.GetComponent<GUIButton>().Reset();

	}

	public void ResetScore() {
		_firstShot = true;
		ScoreSheet.Reset();
		Reset();
	}

	public void ShowPlayerGUI(bool value) {
		LaneScematic.SetActive(value);
		GUIPlayerControls.Instance.Show(value);

		if(value) {
			if(_firstShot) {
				_firstShot = false;
				HelpGUI.SetActive(true);
			}
		} else {
			HelpGUI.SetActive(false);
		}
	}

	public void ShowPins(bool value) {
		PinsGUI.SetActive(value);
	}
	
	public void ShowScore(bool value) {
		ScoreSheet.SetActive(value);
	}

	public void SetScore(int player, int round, int shot, int score) {
		ScoreSheet.SetScore(player, round, shot, score);
	}
	
	public void ShowSwipeToSpin(bool visible) {
		TapToSpin.SetActive(visible);
	}

	public void ShowSpinCircle(bool visible) {
		SpinCircle.SetActive(visible);
	}

	public void ResetSpinCircle() {
		SpinCircle.SetActive(false);
		SpinCircle.transform.localPosition = Vector3.zero;
	}

	public void InitializeSpinCircle(Vector3 pos) {
		ShowSpinCircle(true);
	}

	public void TranslateSpinCircle(Vector3 delta) {
		
		Vector3 p = SpinCircle.position;
		Vector3 newPos = p + delta;
		// Mathf.Lerp clamps t to 1, so at 60 fps, where t is about 1.67, the whole delta is
		// applied. Only frames shorter than 0.01 s move the circle part of the way.
		newPos.x = Mathf.Lerp(p.x,newPos.x, Time.deltaTime * 100 );
		newPos.y = p.y;
		newPos.z = p.z;
		
		// Only x changes, clamped to the range -200 to 200. y and z keep their old values.
		newPos.x = Mathf.Max(newPos.x,-200);
		newPos.x = Mathf.Min(newPos.x, 200);
		
		SpinCircle.position = newPos;
		
	}
	
}
