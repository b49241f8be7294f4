/*
 * Owns the list of menu sets and decides which ones show. DisableAll hides each set, and
 * UpdateManager shows set 0 in the main menu and set 11 when paused, showing none in the other
 * states. Enabling hides every set, hides the pins and applies the current state, while disabling
 * hides every set.
 */
using UnityEngine;

public class GUIMenuManager : MonoSingleton<GUIMenuManager> {
    [SerializeField]
    private GUIMenuSet[] _guiMenuSets;

    public GUIMenuManager()
    {
    }

	void OnDisable()
	{
	    DisableAll();
	}

    public void OnEnable()
    {
        DisableAll();
        MonoSingleton<GUIManager>.Instance.ShowPins(false);
        UpdateManager();
    }

    public void UpdateManager()
    {
        switch(MonoSingleton<GameManager>.Instance.State)
        {
            case GameState.MainMenu:
                _guiMenuSets[0].SetActive(true);
                break;
            case GameState.BallSelect:
                break;
            case GameState.Wait:
                break;
            case GameState.Play:
                break;
            case GameState.Spin:
                break;
            case GameState.Pause:
                // Needs at least 12 sets in the inspector list.
                _guiMenuSets[11].SetActive(true);
                break;
        }
    }

    public void DisableAll()
    {
        foreach (var guiMenuSet in _guiMenuSets)
        {
            guiMenuSet.SetActive(false);
        }
    }
}
