/*
 * Singleton holding the four result banners. ShowTitle only switches one banner on and never turns
 * the others off, so Reset, which hides all four, must come first to keep only one showing; any
 * other type shows nothing.
 */
using UnityEngine;

public class GUITitleManager : MonoSingleton<GUITitleManager> 
{
	[SerializeField]
	private GUIElement _spare;

	[SerializeField]
	private GUIElement _strike;

	[SerializeField]
	private GUIElement _open;

	[SerializeField]
	private GUIElement _gutter;

	public void Reset() {
		_strike.SetActive(false);
		_spare.SetActive(false);
		_open.SetActive(false);
		_gutter.SetActive(false);
	}

	public void ShowTitle( TitleType titleType ) {
		switch( titleType ) {
		case TitleType.Strike:
			_strike.SetActive(true);
			break;
		case TitleType.Spare:
			_spare.SetActive(true);
			break;
		case TitleType.Gutter:
			_gutter.SetActive(true);
			break;
		case TitleType.Open:
			_open.SetActive(true);
			break;
		}	
	}

}
