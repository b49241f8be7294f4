/*
 * Runs a bowling match as a state machine: the State setter first undoes the effects of the
 * current state, then SetState applies the new one and forwards it to the GUI. The solo, multi and
 * AI game starters build Player components on a new "Players" object, then go either to BallSelect
 * (finished by SetBall) or straight to Play. Entering Wait after a roll starts the Reset
 * coroutine, which scores the roll, shows a title, waits on the score sheet, then picks the next
 * roll, player or game end and calls SetNextTurn or returns to the main menu. Break sets a flag
 * that cuts those waits short, and GameOver aborts everything back to the menu.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class GameManager : MonoSingleton<GameManager>
{
    /// <summary>
    /// Polling interval in seconds for the wait loops in Reset; with the 1.85 s delay the loop runs
    /// at 0, 0.25 … 1.75, so 8 steps and 2.0 s in all.
    /// </summary>
    private const float Step = 0.25f;

    [SerializeField]
    private LaneManager[] _lanes;

    [SerializeField]
    private GameObject _mechanism;

    [SerializeField]
    private GameObject _backWall;

    [SerializeField]
    private Material[] _ballMaterials;

    [SerializeField]
    public Ball _ball;

    /// <summary>
    /// Seconds each Strike, Spare, Gutter or Open title stays up before Reset moves on.
    /// </summary>
    [SerializeField]
    private float _titleWaitTimer = 1.85f;
    /// <summary>
    /// Longest pause in seconds on the score sheet after EndRoll; Break ends it early.
    /// </summary>
    [SerializeField]
    private float _scoreSheetWaitTimer = 3.55f;
    /// <summary>
    /// Longest time in seconds Reset keeps recomputing the score while looking for a strike or
    /// spare.
    /// </summary>
    [SerializeField]
    private float _delayTimer = 1.85f;

    /// <summary>
    /// Index into Players of whose turn it is; every per-player property reads through it, so it
    /// must be in range whenever Players is used.
    /// </summary>
    private int _activePlayerIndex;

    private string _playerName = string.Empty;
    /// <summary>
    /// The setter gives an empty value a random name from "Player35" to "Player49999", keeps only
    /// letters and digits, cuts the result to 9 characters and saves it; e.g. "super-bowler 7"
    /// becomes "superbowl". A null value throws at value.Length.
    /// </summary>
    public string PlayerName
    {
        get
        {
            return _playerName;
        }
        set
        {
            if (value.Length == 0)
            {
                _playerName = "Player" + Random.Range(35, 50000);
            }
            else
            {
                _playerName = value;
            }
            _playerName = new string(_playerName.Where(char.IsLetterOrDigit).ToArray());
            _playerName = _playerName.Substring(0, Mathf.Min(9, _playerName.Length));
            PlayerPrefs.SetString("playerName", _playerName);
        }
    }
    /// <summary>
    /// All entries share one GameObject named "Players", created by whichever game starter ran
    /// last.
    /// </summary>
    public Player[] Players { get; private set; }

    public bool IsAI
    {
        get
        {
            return Players[_activePlayerIndex].IsAI;
        }
    }

    private bool _wasGutter;
    /// <summary>
    /// Write-only; Reset reads it to choose the Gutter title over Open and clears it after every
    /// roll.
    /// </summary>
    public bool WasGutter
    {
        set
        {
            Debug.Log("GUTTER");
            _wasGutter = value;
        }
    }

    public float SpinAngle
    {
        get
        {
            return Players[_activePlayerIndex].SpinAngle;
        }
    }
    public bool[] ActivePins
    {
        get
        {
            return Players[_activePlayerIndex].ActivePins;
        }
    }

    /// <summary>
    /// Set by Break and polled by the score-sheet and game-over waits in Reset; cleared before and
    /// after those waits so an old press can't skip the next one.
    /// </summary>
    private bool _break;

    public LaneManager[] Lanes { get { return _lanes; } }
    public Ball ActiveBall
    {
        get
        {
            return _ball;
        }
    }

    private bool _isSinglePlayer;

    /// <summary>
    /// The state that was active when Pause was entered; leaving Pause for anything but MainMenu
    /// restores it.
    /// </summary>
    private GameState _lastState;

    /// <summary>
    /// The setter first undoes the current state: leaving MainMenu hides the menu and leaving
    /// BallSelect hides the mechanism and back wall. Leaving Pause restores volume and time scale,
    /// and only a MainMenu target is applied; any other target is ignored and _lastState is
    /// restored, so pausing during Wait and pressing Escape returns to Wait and the Reset coroutine
    /// resumes.
    /// </summary>
    public GameState State
    {
        get
        {
            return _state;
        }
        set
        {
            switch (_state)
            {
                case GameState.MainMenu:
                    MonoSingleton<GUIMenuManager>.Instance.SetActive(false);
                    break;
                case GameState.BallSelect:
                    _mechanism.SetActive(false);
                    _backWall.SetActive(false);
                    break;
                case GameState.Pause:
                    AudioListener.volume = 1f;
                    if (value == GameState.MainMenu)
                    {
                        MonoSingleton<GUIManager>.Instance.SetState(value);
                        SetState(value);
                    }
                    else
                    {
                        _state = _lastState;
                        MonoSingleton<GUIManager>.Instance.SetState(_state);
                        MonoSingleton<GUIMenuManager>.Instance.SetActive(false);
                    }
                    Time.timeScale = 1f;
                    return;
            }
            SetState(value);
            Debug.Log("GAME STATE " + value);
        }
    }

    private bool _pausePressed;
    private bool _cameraActivated;

    private GameState _state;

    /// <summary>
    /// Shared elapsed-time counter for all three wait loops in Reset; GameOver zeroes it.
    /// </summary>
    private float _waitTimer;

    /// <summary>
    /// Set by Reset once a roll is scored; SetNextTurn reads _switchPlayers before _prepareLane,
    /// and if neither is set the next Play starts without preparing a lane.
    /// </summary>
    private bool _gameOver;
    private bool _prepareLane;
    private bool _switchPlayers;

    /// <summary>
    /// Captured at the start of Reset so the rest of the coroutine keeps working on the player who
    /// rolled, even after _activePlayerIndex moves on.
    /// </summary>
    Player _activePlayer;

    /// <summary>
    /// Turns vsync off and caps the frame rate at 60. It loads the saved name directly into the
    /// field, bypassing the PlayerName setter, so a random fallback here is neither filtered nor
    /// saved.
    /// </summary>
    public override void Initialize()
    {
        MonoSingleton<StoreManager>.Instance.Initialize();
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        _playerName = PlayerPrefs.GetString("playerName", "Player" + Random.Range(35, 50000));
    }

    public void Start()
    {
        State = GameState.MainMenu;
    }
    /// <summary>
    /// Only sets a flag; it has an effect only while Reset is in its score-sheet or game-over wait.
    /// </summary>
    public void Break()
    {
        Debug.Log("BREAK");
        _break = true;
    }

    /// <summary>
    /// Applies the new state. MainMenu destroys the Player components and their shared parent,
    /// resets lanes, camera, menu and sections, and returns early. Wait starts the Reset coroutine.
    /// Pause mutes audio and freezes time, and BallSelect shows the mechanism with the ball-select
    /// camera.
    /// </summary>
    private void SetState(GameState value)
    {
        MonoSingleton<GUIManager>.Instance.SetState(value);
        switch (value)
        {
            case GameState.MainMenu:
                _state = value;
                _mechanism.SetActive(false);
                _backWall.SetActive(false);
                if (Players != null)
                {
                    // All Player components live on one parent object, so destroying that object
                    // removes the whole group.
                    GameObject par = Players[0].gameObject;
                    foreach (var p in Players)
                    {
                        Destroy(p);
                    }
                    Destroy(par);
                }
                ResetLanes();
                MonoSingleton<CameraManager>.Instance.SetMenuCamera();
                MonoSingleton<GUIMenuManager>.Instance.SetActive(true);
                MonoSingleton<GUIMenuManager>.Instance.UpdateManager();
                MonoSingleton<SectionManager>.Instance.Reset();
                MonoSingleton<AddManager>.Instance.ShowFullScreen();
                Debug.Log("MAIN MENU");
                return;
            case GameState.Wait:
                StartCoroutine(Reset());
                break;
            case GameState.Play:
                _mechanism.SetActive(false);
                _backWall.SetActive(false);
                break;
            case GameState.Pause:
                AudioListener.volume = 0f;
                Time.timeScale = 0f;
                // Must run before _state is overwritten below, or leaving Pause would have no
                // earlier state to restore.
                _lastState = _state;
                _state = value;
                MonoSingleton<GUIMenuManager>.Instance.SetActive(true);
                return;
            case GameState.BallSelect:
                MonoSingleton<CameraManager>.Instance.SetBallSelectCamera();
                _mechanism.SetActive(true);
                _backWall.SetActive(true);
                break;
        }
        _state = value;
    }

    /// <summary>
    /// Called with the chosen material after BallSelect. It sets up the player at the current index
    /// (0 after any game starter), then resets the index to 0 and enters Play, where SwitchPlayers
    /// prepares player 0's lane.
    /// </summary>
    public void SetBall(Material mat)
    {
        MonoSingleton<GUIManager>.Instance.Reset();
        Players[_activePlayerIndex].Initialize(0, 1, _ball, mat, false, 0.55f);
        MonoSingleton<GUIManager>.Instance.SetPlayerName(_activePlayerIndex, PlayerName);
        _activePlayerIndex = 0;
        State = GameState.Play;
        SwitchPlayers();
    }

    /// <summary>
    /// One human player; GUI name slots 1 and 2 are cleared, and SetBall finishes the setup after
    /// BallSelect.
    /// </summary>
    public void NewGameSolo()
    {
        _isSinglePlayer = true;
        _activePlayerIndex = 0;
        Players = new Player[1];

        var par = new GameObject("Players");
        Players[0] = par.AddComponent<Player>();
        MonoSingleton<GUIManager>.Instance.SetPlayerName(1, string.Empty);
        MonoSingleton<GUIManager>.Instance.SetPlayerName(2, string.Empty);
        State = GameState.BallSelect;
    }

    /// <summary>
    /// The loop always visits 3 GUI slots and clears slot 2 for any slot past count; e.g. count 2
    /// creates players 0 and 1 and blanks slot 2. Each player gets a random ball material, and play
    /// starts without BallSelect.
    /// </summary>
    public void NewGameMulti(int count)
    {
        _isSinglePlayer = false;
        _activePlayerIndex = 0;
        Players = new Player[count];

        var par = new GameObject("Players");
        for (int i = 0; i < 3; i++)
        {
            if (i < count)
            {
                Players[i] = par.AddComponent<Player>();
                Players[i].Name = string.Format("Player {0}", i + 1);
                Players[i].Initialize(i, i, _ball, _ballMaterials[Random.Range(0, _ballMaterials.Length)], false, 0.55f);
                MonoSingleton<GUIManager>.Instance.SetPlayerName(i, Players[i].Name);
            }
            else
            {
                MonoSingleton<GUIManager>.Instance.SetPlayerName(2, string.Empty);
            }
        }
        State = GameState.Play;
        SwitchPlayers();
    }

    /// <summary>
    /// Display names for the AI opponent, picked at random; "\n" splits each name over two lines.
    /// </summary>
    private readonly string[] _names = new string[] {
        "Eric\nTonclap",
        "K.K.\nBing",
        "Jack\nBlack",
        "Jimi\nDrixhen",
        "Sarlos\nCantana",
        "Mary\nGoore"
    };
    /// <summary>
    /// Player 1 is the AI, set up here with a random ball and the given difficulty; its second
    /// Initialize argument is 0 for rolls 51–99 (49 of 100) and 2 otherwise. Player 0 is the human,
    /// finished by SetBall, and _isSinglePlayer stays true so that player's best score is still
    /// tracked.
    /// </summary>
    public void NewGameAI(float difficulty = 0.1f)
    {
        _isSinglePlayer = true;
        _activePlayerIndex = 0;
        Players = new Player[2];

        var par = new GameObject("Players");
        Players[0] = par.AddComponent<Player>();
        Players[1] = par.AddComponent<Player>();

        Players[1].Initialize(1, Random.Range(0, 100) > 50 ? 0 : 2, _ball, _ballMaterials[Random.Range(0, _ballMaterials.Length)], true, difficulty);
        MonoSingleton<GUIManager>.Instance.SetPlayerName(1, _names[Random.Range(0, _names.Length)]);
        MonoSingleton<GUIManager>.Instance.SetPlayerName(2, string.Empty);
        State = GameState.BallSelect;
    }

    private void ResetLanes()
    {
        MonoSingleton<SectionManager>.Instance.Reset();
        foreach (var lane in _lanes)
        {
            lane.Deactivate();
        }
    }

    /// <summary>
    /// Deactivates every lane before activating the current player, so the previous player's lane
    /// setup is cleared first.
    /// </summary>
    private void SwitchPlayers()
    {
        ResetLanes();
        Players[_activePlayerIndex].Activate();
        PrepareLane(_activePlayerIndex);
    }

    /// <summary>
    /// An AI player launches at once with zero arguments. The player GUI is shown only for a human.
    /// The camera reads _activePlayerIndex rather than index, and every caller passes that same
    /// value.
    /// </summary>
    private void PrepareLane(int index)
    {
        Players[index].PrepareLane();
        MonoSingleton<CameraManager>.Instance.Activate(Players[_activePlayerIndex].LaneIndex);
        if (Players[index].IsAI)
        {
            Players[index].Launch(0f, 0f);
        }
        MonoSingleton<GUIManager>.Instance.ShowPlayerGUI(!IsAI);
    }

    /// <summary>
    /// Runs once per roll when Wait is entered. It polls the score for a strike or spare, shows an
    /// Open or Gutter title for an open frame, ends the roll and waits on the score sheet. It then
    /// sets the turn flags and either calls SetNextTurn or finishes the game.
    /// </summary>
    private IEnumerator Reset()
    {
        BallTrigger.Reset();
        MonoSingleton<SectionManager>.Instance.Reset();
        _waitTimer = 0f;
        _activePlayer = Players[_activePlayerIndex];
        // The score is recomputed every step so a strike or spare is caught as soon as it happens;
        // e.g. a strike seen at 0.5 s shows its title, waits, and ends the loop.
        while (_waitTimer < _delayTimer)
        {
            _activePlayer.CalculateScore();
            if (_activePlayer.IsStrike)
            {
                MonoSingleton<GUITitleManager>.Instance.ShowTitle(TitleType.Strike);
                yield return new WaitForSeconds(_titleWaitTimer);
                break;
            }
            if (_activePlayer.IsSpare)
            {
                MonoSingleton<GUITitleManager>.Instance.ShowTitle(TitleType.Spare);
                yield return new WaitForSeconds(_titleWaitTimer);
                break;
            }
            yield return new WaitForSeconds(Step);
            _waitTimer += Step;
        }
        // Gutter wins over Open only when WasGutter was set during this roll; a strike or spare
        // shows no second title.
        if (_wasGutter && _activePlayer.IsOpen)
        {
            MonoSingleton<GUITitleManager>.Instance.ShowTitle(TitleType.Gutter);
            yield return new WaitForSeconds(_titleWaitTimer);
        }
        else if (_activePlayer.IsOpen)
        {
            MonoSingleton<GUITitleManager>.Instance.ShowTitle(TitleType.Open);
            yield return new WaitForSeconds(_titleWaitTimer);
        }
        _activePlayer.EndRoll();
        _break = false;
        _waitTimer = 0f;
        while (_waitTimer < _scoreSheetWaitTimer)
        {
            if(_break)
            {
                break;
            }
            yield return new WaitForSeconds(Step);
            _waitTimer += Step;
        }
        _prepareLane = false;
        _switchPlayers = false;
        _gameOver = false;
        // Branch order matters: a finished game moves to the next player, and when the last index
        // finishes the index reaches Players.Length (e.g. 2 with two players), which ends the game
        // and wraps the index to 0.
        if (_activePlayer.GameFinished)
        {
            _activePlayerIndex++;
            if (_activePlayerIndex == Players.Length)
            {
                _gameOver = true;
                _activePlayerIndex = 0;
            }
            else
            {
                _activePlayer.NextFrame();
                _switchPlayers = true;
            }
        }
        else if (_activePlayer.BonusFrame)
        {
            _activePlayer.NextFrame();
            _prepareLane = true;
        }
        else if (_activePlayer.FrameCompleted)
        {
            Debug.Log("FRAME COMPLETED");
            // Wraps round the players, e.g. with 3 players index 2 goes to 0; NextFrame is called
            // on the player who just rolled, not the new one.
            _activePlayerIndex++;
            if (_activePlayerIndex == Players.Length)
            {
                _activePlayerIndex = 0;
            }
            _activePlayer.NextFrame();
            _switchPlayers = true;
        }
        else if (_activePlayer.OneMoreRoll)
        {
            Debug.Log("ONE MORE ROLL");
            _activePlayer.NextRoll();
            _prepareLane = true;
        }
        // Per-roll flags are cleared so the next roll starts fresh.
        _wasGutter = false;
        _break = false;
        if (!_gameOver)
        {
            SetNextTurn();
        }
        else
        {
            MonoSingleton<CameraManager>.Instance.SetMenuCamera();
             int maxScore = 0;
            int index = 0;
            MonoSingleton<GUIManager>.Instance.GetWinner(out index, out maxScore);
            // Covers solo and AI games: player 0's GUI score is saved and submitted with
            // PlayerName only when it is strictly above the stored best.
            if (_isSinglePlayer)
            {
                int bestScore = PlayerPrefs.GetInt("bestScore", 0);
                int currentScore = MonoSingleton<GUIManager>.Instance.GetScore(0);
                if (currentScore > bestScore)
                {
                    PlayerPrefs.SetInt("bestScore", currentScore);
                    MonoSingleton<GUIManager>.Instance.SetBestScore(0);
                    MonoSingleton<ScoreManager>.Instance.SubmitScores(PlayerName, currentScore);
                }
            }
            if (Players.Length > 1)
            {
                MonoSingleton<GUIManager>.Instance.SetWinner(index);
            }

            // Holds the final sheet for up to 90 s (360 steps) unless Break is called, then resets
            // the score and returns to the menu.
            _waitTimer = 0f;
            while (_waitTimer < 90f)
            {
                if(_break)
                {
                    MonoSingleton<AudioManager>.Instance.PlayTick();
                    break;
                }
                yield return new WaitForSeconds(Step);
                _waitTimer += Step;
            }
            MonoSingleton<GUIManager>.Instance.ResetScore();
            State = GameState.MainMenu;
        }
    }

    /// <summary>
    /// Camera and GUI are reset first; switching players takes precedence over preparing the lane,
    /// and Play is entered last.
    /// </summary>
    public void SetNextTurn()
    {
        MonoSingleton<CameraManager>.Instance.Reset();
        MonoSingleton<GUIManager>.Instance.Reset();
        if (_switchPlayers)
        {
            SwitchPlayers();
        }
        else if (_prepareLane)
        {
            PrepareLane(_activePlayerIndex);
        }
        State = GameState.Play;
    }

    /// <summary>
    /// StopAllCoroutines halts a running Reset before lanes, pins and ball are fully reset, so
    /// nothing can call SetNextTurn afterwards.
    /// </summary>
    public void GameOver()
    {
        StopAllCoroutines();
        Break();
        foreach (var lane in _lanes)
        {
            lane.Reset(true);
        }
        _ball.Reset();
        MonoSingleton<CameraManager>.Instance.Reset();
        MonoSingleton<CameraManager>.Instance.SetMenuCamera();
        _break = false;
        _waitTimer = 0f;
        MonoSingleton<GUIManager>.Instance.ResetScore();
        State = GameState.MainMenu;
    }

    /// <summary>
    /// While in Play, the pin display refreshes on even frames. Escape works as "back": it toggles
    /// Pause and Play, leaves BallSelect for MainMenu, and otherwise calls Break. This still works
    /// while paused, because Update keeps running when timeScale is 0.
    /// </summary>
    public void Update()
    {
        if (State == GameState.Play && Time.frameCount % 2 == 0)
        {
            MonoSingleton<GUIManager>.Instance.UpdatePins();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("CURRENT STATE " + State);
            if (State == GameState.Pause)
            {
                State = GameState.Play;
                Debug.Log("SHOULD CONTINUE");
            }
            else if (State == GameState.Play)
            {
                State = GameState.Pause;
            }
            else if (State == GameState.BallSelect)
            {
                State = GameState.MainMenu;
            }
            else
            {
                Break();
            }
        }
    }

    public void Spin(float spin)
    {
        ActiveBall.OrbitalSpin(spin);
    }

    /// <summary>
    /// Once a human has launched, the player GUI is hidden.
    /// </summary>
    public void Launch(float force, float angle)
    {
        Players[_activePlayerIndex].Launch(force, angle);
        if (!IsAI)
        {
            MonoSingleton<GUIManager>.Instance.ShowPlayerGUI(false);
        }
    }

    public void SetBallPosition(float x)
    {
        Players[_activePlayerIndex].SetBallPosition(x);
    }

    public void ChangeCamera()
    {
        MonoSingleton<CameraManager>.Instance.ChangeCamera();
    }

    /// <summary>
    /// Hides the swipe hint and swaps the pin meshes on the active player's lane before the spin
    /// begins.
    /// </summary>
    public void BeginBallSpin()
    {
        MonoSingleton<GUIManager>.Instance.ShowSwipeToSpin(false);
        Players[_activePlayerIndex].Lane.SwapPinsMeshes();
        Players[_activePlayerIndex].BeginSpin();
    }
}
