/*
 * Sequences an intro of a logo and a title. The first enable runs Prepare, which gives both
 * Animations the open clip and, only if sounds are on at that moment, sets their audio clip,
 * volume 0.55 and a random pitch from 1 to 1.3. Every enable then starts WaitAndShow, and
 * OnDisable hides both parts and drops the tap handler.
 */
using UnityEngine;
using System.Collections;

public class GUITitle : GUIElement 
{
	[SerializeField]
	private GUIElement _title;
	
	[SerializeField]
	private GUIElement _logo;
			
	[SerializeField]
	private float _delay;
	
	[SerializeField]
	private AudioClip _soundFxTitle;
	
	[SerializeField]
	private AudioClip _soundFxLogo;
	
	[SerializeField]
	private AnimationClip _open;
	
	private bool _asigned;
	
	[SerializeField]
	private Animation _titleAnimation;

	[SerializeField]
	private Animation _logoAnimation;

	[SerializeField]
	private AudioSource _titleAudio;

	[SerializeField]
	private AudioSource _logoAudio;

	[SerializeField]
	private float _destroyAfter = 3f;
	
	private void Prepare() {
		Debug.Log("Prepare");
		if( _title != null ) { 
			_titleAnimation = _title.animation;
			_titleAnimation.clip = _open;
			
			if( AudioManager.Instance.SoundsOn ) {
				_titleAudio = _title.audio;
				_titleAudio.clip = _soundFxTitle;
				_titleAudio.volume = 0.55f;
				_titleAudio.pitch = Random.Range(1f,1.3f);				
			}		
		}
		
		if( _logo != null ) {			
			_logoAnimation = _logo.animation;
			_logoAnimation.clip = _open;
			
			if( AudioManager.Instance.SoundsOn ) {
				_logoAudio = _logo.audio;
				_logoAudio.clip = _soundFxLogo;
				_logoAudio.volume = 0.55f;
				_logoAudio.pitch = Random.Range(1f,1.3f);				
			}		
		}
		
		_asigned = true;
	}
	
	public void OnEnable() {
		
		EasyTouch.On_TouchDown += OnTap;
		if( !_asigned ) {
			Prepare();
		}

		StartCoroutine(WaitAndShow());
	}
	
	public void OnDisable() {
		if( _logo != null ) {
			_logo.SetActive(false);
		}

		if( _title != null ) {
			_title.SetActive(false);
		}
		
		EasyTouch.On_TouchDown -= OnTap;
	}
	
	private void OnTap( Gesture gesture ) {
		
	}
	
	public void Awake () {
	}

	private IEnumerator WaitAndShow() {
		yield return new WaitForSeconds(0.1f);

		if( _logo != null ) {
			_logo.SetActive(true);
		}

		// The logo shows after 0.1 s, the title after _delay more, and the element turns itself
		// off _destroyAfter later, e.g. 3.6 s in all for a 0.5 s delay and the default 3 s.
		yield return new WaitForSeconds(_delay);
		
		if( _title != null ) {
			_title.SetActive(true);
		}

		yield return new WaitForSeconds(_destroyAfter);
		SetActive(false);
	}

}
