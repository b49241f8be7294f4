/*
 * GUI element that exposes a renderer set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class GUIBallSelectBallButton : GUIElement {

    public Renderer Renderer;

}
