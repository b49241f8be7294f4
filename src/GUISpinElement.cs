/*
 * Turns a horizontal drag that begins on this button into a spin angle. Drag handlers are attached
 * only while enabled and ignore gestures picked on other objects; drag start records the touch
 * point and sets up the spin circle, each drag move sends the angle from that point to
 * GameManager.Spin and updates the arrow and side circles, and drag end sends the last angle
 * again.
 */
using UnityEngine;

public class GUISpinElement : GUIButton {

	[SerializeField]
	private GUIElement _title;
	
	[SerializeField]
	private GUIElement _spinArrow;
	
	[SerializeField]
	private GUIElement _leftCircle;
	
	[SerializeField]
	private GUIElement _rightCircle;

	private float _angle;
	
	/// <summary>
	/// One sixth: a drag of 300 units across gives 50 degrees, and 450 or more hits the 75-degree
	/// clamp.
	/// </summary>
	private const float SpinMultiplier = 0.16666667f;
	
	public void OnEnable() {
		EasyTouch.On_Drag += OnDrag;
		EasyTouch.On_DragStart  += OnDragStart;
		EasyTouch.On_DragEnd  += OnDragEnd;
		
		_spinArrow.SetActive(false);
		_leftCircle.SetActive(false);
		_rightCircle.SetActive(false);
		_title.SetActive(true);
		_angle = 0;
	}
	
	public void OnDisable() {
		EasyTouch.On_Drag -= OnDrag;
		EasyTouch.On_DragStart  -= OnDragStart;
		EasyTouch.On_DragEnd -= OnDragEnd;
	}
	
	public override void Reset() {
		GUIManager.Instance.ResetSpinCircle();
		_angle = 0;
	}
	
	private void OnDragStart( Gesture gesture ) {
		if( gesture.pickObject != gameObject ) {
			return;
		}
		
		StartPosition = gesture.GetTouchToWordlPoint( position.z ,false);
		GUIManager.Instance.InitializeSpinCircle(StartPosition);		
	}
	
	private void OnDrag( Gesture gesture ) {
		if( gesture.pickObject != gameObject ) {
			return;
		}
		
		Vector3 touchPositionInGame = gesture.GetTouchToWordlPoint( position.z , false );
		SwipeDelta = touchPositionInGame - StartPosition;
		
		_angle = Mathf.Clamp( SwipeDelta.x * SpinMultiplier, -75, 75 ); 
		
		GameManager.Instance.Spin(_angle);
				
		// The arrow turns twice the spin angle away from upside down; angle 30 gives -240 degrees
		// on z.
		_spinArrow.transform.rotation = Quaternion.Euler(0,0,-180 - (_angle * 2));
		_spinArrow.SetActive(true);
				
		// An angle of exactly 0 counts as the right side.
		bool leftSide = _angle > 0;
		_title.SetActive(false);
		_leftCircle.SetActive(leftSide);
		_rightCircle.SetActive(!leftSide);
	}
	
	private void OnDragEnd( Gesture gesture ) {
		if( gesture.pickObject != gameObject ) {
			return;
		}
		
		GameManager.Instance.Spin(_angle);
	}
	
	private void Translate( Vector3 delta ) {
		Vector3 newPos = position;
		newPos.x = Mathf.Lerp(position.x,newPos.x + delta.x, Time.deltaTime * 10);	
		position = newPos;
		
		Vector3 localPos = transform.localPosition;
		localPos.x = Mathf.Max(localPos.x,-450);		
		localPos.x = Mathf.Min(localPos.x,450);		
		
		transform.localPosition = localPos;
	}

}
