/*
 * Menu set whose Initialize step is empty, so activating it only shows it.
 */
using UnityEngine;

public class GUIBallSelectApply : GUIMenuSet {

	public override void Initialize () {
    }
}
