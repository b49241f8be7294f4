/*
 * Mirrors GameManager.ActivePins onto the pin icons, icon i following flag i.
 */
using UnityEngine;

public class PinsGUI : GUIElement {
	
	[SerializeField]
	private GUIElement[] _pins;

	public void UpdatePins() {
		for( int i=0;i<_pins.Length ; i++ ) {
			_pins[i].SetActive( GameManager.Instance.ActivePins[i] );
		}	
	}
}
