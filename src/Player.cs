/*
 * Holds one bowler's state: its lane, its ball, the current frame and roll, and a table of 12
 * FrameScore slots. It also runs launches for both human and AI players. Launch throws directly
 * with the given force and angle or, for AI, starts WaitAndLaunch. That coroutine uses a preset
 * shot from _ai on a full rack, otherwise aims at the lane's pin position, then adds random noise
 * and throws after 0.25 s. After a roll, CalculateScore stores the pins knocked down, and EndRoll
 * sets flags for a finished frame, another roll, a bonus frame or a finished game; NextRoll and
 * NextFrame then reset the lane.
 */
using UnityEngine;
using System.Collections;

public class Player : ShadowBehaviour {

	/// <summary>
	/// Each entry gives the position, angle, force and spin of one AI shot, used only when all 10
	/// pins stand.
	/// </summary>
	private readonly AIPositions[] _ai = new AIPositions[] {
		new AIPositions(0.003086908f,-1.008489f,1f,-74.24001f),
		new AIPositions(0.01727595f,-0.625204f,1f,-36.48f),
		new AIPositions(-0.0009513855f,-0.8267646f,1f,-43.73333f),
		new AIPositions(0.001959338f,-0.777273f,1f,-42.87999f),
		new AIPositions(0.03574382f,-0.6316312f,1f,-37.33333f),
		new AIPositions(0.03999449f,-0.6530216f,1f,-28.16f),
		new AIPositions(0.000623594f,-0.8032431f,1f,-42.66666f),
		new AIPositions(0.04545201f,-0.5848802f,1f,-39.25333f)
	};
	
	private bool _isAI;
	
	private int _playerIndex;
	private int _laneIndex;

	private int _lastFrame;
	
	private LaneManager _mainLane;
	private Ball _ball;
	private Material _ballMaterial;
	private float _spinAngle;
	
	private FrameScore[] _framesScore;

	private float _randomRange;
	
	private int _strikeInARow;
	private int _frame;
	private int _roll;
	private int _activePins;
	private int _rollScore;

	private string _name;

	public string Name {
		get {
			return _name;
		}
		set {
			_name = value;
		}
	}

	public bool GameFinished {
		get;
		private set;
	}
	
	public bool FrameCompleted {
		get;
		private set;
	}

	public bool OneMoreRoll {
		get;
		private set;
	}

	public bool BonusFrame {
		get;
		private set;
	}
	
	public bool IsStrike {
		get {
			int frame = GetVirtualFrameIndex(_frame,_roll);
			return _framesScore[frame].Strike;
		}
	}

	public bool IsSpare {
		get {
			int frame = GetVirtualFrameIndex(_frame,_roll);
			return _framesScore[frame].Spare;
		}
	}

	/// <summary>
	/// True when no pin has fallen since the count was last stored in EndRoll or reset to 10.
	/// </summary>
	public bool IsOpen {
		get {
			return _mainLane.ActivePinsCount == _activePins;
		}
	}

	public float SpinAngle {
		get {
			return _spinAngle;
		}
		set {
			_spinAngle = value;
		}
	}

	public bool IsAI {
		get {
			return _isAI;
		}
	}

	public int LaneIndex {
		get {
			return _laneIndex;
		}
	}

	public bool[] ActivePins {
		get {
			return _mainLane.PinIsActive;
		}
	}

	public LaneManager Lane {
		get {
			return _mainLane;
		}
	}
	
	public void Activate() {
		_mainLane.Activate();
	}

	public void Initialize(int player, int lane, Ball ball, Material ballMaterial, bool isAI, float range = 0.55f ) {
		// Halving the range makes the noise Random.Range(-_randomRange, _randomRange) span the
		// full range. With the default 0.55 that is ±0.275, which gives position ±0.04125, angle
		// ±1.375 and force ±0.055.
		_randomRange = range/2f;
		_playerIndex = player;
		_laneIndex = lane;
		_isAI = isAI;
		
		_ball = ball;
		_ballMaterial = ballMaterial;
		_activePins = 10;
		_frame = 0;
		_roll = 0;
		_mainLane = GameManager.Instance.Lanes[_laneIndex];
		// _lastFrame starts at 11. EndRoll lowers or raises it in frames 9 and 10, and NextFrame
		// restarts at frame 0 once _frame passes it.
		_lastFrame = 11;

		// Slots 0 to 9 are the regular frames, and slots 10 and 11 hold the tenth-frame bonus
		// rolls.
		_framesScore = new FrameScore[12];
		for(int i=0; i < 12; i++) {
			_framesScore[i] = new FrameScore();
		}
	}
	
	IEnumerator WaitAndLaunch() {

		float shotAngle = 0;
		_spinAngle = 0;
		
		Debug.Log("PINS ON LANE " + _mainLane.ActivePinsCount);
		
		float pos;
		float force;
		
		if(_mainLane.ActivePinsCount == 10) {
			int index = Random.Range(0,_ai.Length);
			AIPositions ai = _ai[index];
			
			Debug.Log("AI " + index);
			pos = ai.Position;
			shotAngle = ai.Angle;
			force = ai.Force;
			_spinAngle = ai.Spin + Random.Range(-_randomRange, _randomRange) * 5;
		} else {
			// When some pins are down, the AI aims at the lane's pin position with no spin and a
			// force of 1.
			pos = _mainLane.PinPosition();
			_spinAngle = 0;
			force = 1;
		}

		pos += Random.Range(-_randomRange, _randomRange) * 0.15f;
		shotAngle += Random.Range(-_randomRange, _randomRange) * 5;
		force += Random.Range(-_randomRange, _randomRange) * 0.2f;
		
		SetBallPosition(pos);
		
		yield return new WaitForSeconds(0.25f);
		
		_mainLane.Launch();
		Debug.Log("ANGLE " + shotAngle + " SPIN " + _spinAngle);
		_ball.Launch(force, shotAngle);
		_ball.OrbitalSpin(_spinAngle);
		
		CameraManager.Instance.ActiveSet.Launch();
		
		
	}

	


	public void SetBallPosition(float x) {
		// The ball is offset 1.8 per lane, measured from lane 1: lane 0 shifts it by -1.8 and lane
		// 2 by +1.8.
		x += 1.8f * (_laneIndex-1);
		_ball.SetPosition(x);
	}

	public void BeginSpin() {
		_ball.SpinStart();
	}
	
	public void Launch(float force=0, float angle = 0) {
		
		// Later calls are ignored while this lane is already launched.
		if(_mainLane.Launched) {
			return;
		}
		
		// The camera target is set before either branch, so the delayed AI throw is followed as
		// well.
		CameraManager.Instance.ActiveSet.Ball = _ball.transform;

		if(_isAI) {
			StartCoroutine(WaitAndLaunch());
		} else {
			_mainLane.Launch();
			_ball.Launch(force,angle);
			GUIManager.Instance.ShowSwipeToSpin(true);
			CameraManager.Instance.ActiveSet.Launch();
		}
	
	}


	public void PrepareLane() {
		_ball.Reset();
		_ball.renderer.material = _ballMaterial;
		SetBallPosition(0);
		_mainLane.MakeMain();
		_ball.position = _mainLane.BallPosition;
	}

	public void NextFrame() {
		_frame ++;
		// Once _frame passes the last frame, play restarts at frame 0 and _lastFrame goes back to
		// 9.
		if(_frame > _lastFrame) {
			_frame = 0;
			_lastFrame = 9;
		}
		_roll = 0;
		_activePins = 10;
		_mainLane.Reset(true);
	}

	public void NextRoll() {
		_roll ++;
		Lane.Reset(false);
	}


	/// <summary>
	/// Frame 9 only: roll 1 moves to slot 10 if slot 9 holds a strike, otherwise it stays in 9.
	/// Roll 2 moves to slot 11 if slot 10 is a strike, otherwise to slot 10. All other frames and
	/// rolls pass through unchanged.
	/// </summary>
	int GetVirtualFrameIndex(int frame, int roll) {


		if(frame ==9) {
			if(roll == 1) {
				return _framesScore[9].Strike ? 10 : 9;
			} else if(roll == 2) {
				return _framesScore[10].Strike ? 11 : 10;
			}
		} 
		return frame;
		
	}

	/// <summary>
	/// Matches GetVirtualFrameIndex: a roll that moves into a new slot after a strike becomes roll
	/// 0 of that slot, otherwise it becomes roll 1.
	/// </summary>
	int GetVirtualRollIndex(int frame, int roll) {

			if(frame ==9) {
			if(roll == 1) {
				return _framesScore[9].Strike ? 0 : 1;
			} else if(roll == 2) {
				return _framesScore[10].Strike ? 0 : 1;
			}
		} 
		return roll;
	}

	public void CalculateScore() {
		
		// Pins knocked down this roll are the pins standing before it minus the pins standing now,
		// so 10 before and 3 left gives 7. This has to run before EndRoll, which stores the new
		// count.
		_rollScore = _activePins - _mainLane.ActivePinsCount;
		
		int frame = GetVirtualFrameIndex(_frame,_roll);
		int roll = GetVirtualRollIndex(_frame,_roll);
		
		_framesScore[frame].SetScore(roll, _rollScore);
	}
	
	void CalculateFrameScore() {
		
		for(int i= _frame; i < 12; i++) {
			
			int loopCount = 0;
			if(_framesScore[i].Strike) {
				for(int j=i; j< 12; j++) {
					if(loopCount >= 3) {
						break;
					}
					if(_framesScore[j].Strike) {
						loopCount++;
					}
				}
			}
			
		}
	}
	
	
	public void EndRoll() {

		BonusFrame = false;
		FrameCompleted = false;
		OneMoreRoll = false;
		GameFinished = false;

		if(IsAI) {
			Debug.Log(">>> AI");
		}


		Debug.Log(">>> WAS FRAME " + _frame + " ROLL " + _roll);


		switch(_frame) {

			// A strike or spare in frame 9 extends the game to frame 10. Otherwise the frame ends
			// after its second roll.
			case 9:


				if(_framesScore[_frame].Strike || _framesScore[_frame].Spare) {
					_lastFrame = 10;
					BonusFrame = true;

				} else {
					_lastFrame = 9;
					OneMoreRoll = _roll < 1;
					FrameCompleted =!OneMoreRoll;

				}

				break;
			// After a strike in frame 9, another strike extends the game to frame 11, and anything
			// else allows two rolls. Without a strike in frame 9, one roll ends it.
			case 10:

				if(_framesScore[9].Strike) {

					if(_framesScore[10].Strike) {
						_lastFrame = 11;
						BonusFrame = true;
					} else {
						_lastFrame = 10;
						OneMoreRoll = _roll < 1;
						FrameCompleted =!OneMoreRoll;

					}


				} else {
					_lastFrame = 10;
					OneMoreRoll = false;
					FrameCompleted = true;
				}

				break;
			case 11:

				FrameCompleted = true;

				break;
			default:

				
				if(_framesScore[_frame].Strike) {
					
					FrameCompleted = true;
					OneMoreRoll = false;
					
				} else {
				
					OneMoreRoll = _roll < 1;
					FrameCompleted =!OneMoreRoll;
					
				}
				
				break;
		
		}

		_activePins = _mainLane.ActivePinsCount;

		CalculateFrameScore();

		if(FrameCompleted) {
			// The game counts as finished only when the completed frame is the last one.
			if(_lastFrame == _frame) {
				GameFinished = true;
				Debug.Log("GAME FINISHED");
			}
			Debug.Log("FRAME COMPLITED");
		}

		if(BonusFrame) {
			Debug.Log("BONUS FRAME");
		}
		
		GUIManager.Instance.ShowScore(true);
		// The raw frame and roll are passed here, not the slot indices used for FrameScore.
		GUIManager.Instance.SetScore(_playerIndex, _frame, _roll, _rollScore);
	}

}

/// <summary>
/// One AI shot preset: where the ball starts, the launch angle, the force and the spin.
/// </summary>
public struct AIPositions {
	public float Position;
	public float Angle;
	public float Force;
	public float Spin;

	public AIPositions(float position, float angle, float force, float spin) {
		Position = position;
		Angle = angle;
		Force = force;
		Spin = spin;
	}
}
