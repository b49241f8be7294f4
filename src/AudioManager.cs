/*
 * Plays one-shot sound effects from a fixed ring of 30 pooled child AudioSources, and plays music
 * on a separate source that steps through the tracks in a loop. Initialize builds the pool, takes
 * the component's own AudioSource for music, and applies the saved settings through SoundsOn and
 * MusicOn, whose setters also write them back to PlayerPrefs. PlayClip and PlayTick take the next
 * source in the ring, play a clip and start Disable. Disable turns the source off after the clip
 * length unless the source was handed out again in the meantime.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoSingleton<AudioManager> {

	private const int InitialCount = 30;
	
	private AudioSource[] _audioGameObjects;

	[SerializeField]
	private AudioClip _tick;
	
	[SerializeField]
	private AudioClip[] _tracks;
	
	public AudioSource AmbientSource;
	private bool _sounds;
	private bool _music;
	private int _index;
	/// <summary>
	/// One play counter per pooled source, at the same index as _audioGameObjects, used by Disable
	/// to tell reuses apart.
	/// </summary>
	private int[] _plays = new int[InitialCount];

	public bool SoundsOn {
		get {
			return _sounds;
		}
		set {
			_sounds = value;
			if(_sounds) {
				AmbientSource.Play();
			} else {
				AmbientSource.Stop();
			}
			PlayerPrefs.SetInt("sound",_sounds ? 1 : 0);

		}
	}

	public bool MusicOn {
		get {
			return _music;
		}
		set {
			_music = value;
			
			if(_music) {
				_trackIndex = Random.Range(0,_tracks.Length);
				// The coroutine is started by name so that StopCoroutine with the same name can
				// stop it.
				StartCoroutine("PlayTrack");
			} else {
				StopCoroutine("PlayTrack");
				_audio.Stop();
			}
			
			PlayerPrefs.SetInt("music",_music ? 1 : 0);
			
		}
	}

	public void OnEnable(){
		DontDestroyOnLoad(this);
	}
	
	public override void Initialize() {
		_audioGameObjects = new AudioSource[InitialCount];

		for(int i= 0; i < InitialCount; i++) {
			GameObject go = new GameObject("AUDIO SOURCE " + i);
			_audioGameObjects[i] = go.AddComponent<AudioSource>();
			go.transform.parent = transform;
			go.SetActive(false);
		}

		// This must come before MusicOn is set below, because the MusicOn setter plays and stops
		// through _audio.
		_audio = audio;
		
		// A default of 1 means sound and music are on when nothing has been saved yet.
		SoundsOn = PlayerPrefs.GetInt("sound", 1) > 0;
		MusicOn = PlayerPrefs.GetInt("music", 1) > 0;
		
	}
	
	public AudioSource GetNext() {
		
		// The index wraps to 0 after the last source, so the 31st request reuses source 0 even if
		// it is still playing.
		if(_index >= _audioGameObjects.Length){
			_index = 0;
		}
		
		AudioSource source = _audioGameObjects[_index++];
		source.gameObject.SetActive(true);
		
		return source;
		
	}
	
	public void PlayClip(AudioClip clip, Vector3 pos, float volume) {
		
		if(!AudioManager.Instance.SoundsOn) {
			return;
		}
		
		if(_index >= _audioGameObjects.Length){
			_index = 0;
		}
		
		AudioSource source = _audioGameObjects[_index++];
		source.gameObject.SetActive(true);
		
		source.playOnAwake = false;
		source.minDistance = 20;

		source.transform.position = pos;
		source.loop = false;
		source.clip = clip;
		// Random.Range on ints excludes the maximum, so pitch falls between 0.6 and 0.99.
		source.pitch = 0.6f + Random.Range(0,40)/100f;
		source.volume = volume;
		
		source.Play();
		
		StartCoroutine(Disable(source, clip.length));
	}

	public IEnumerator Disable(AudioSource source, float time) {
		
		// A source handed out again meanwhile is left on for its newer sound.
		int index = System.Array.IndexOf(_audioGameObjects, source);
		// For example, if a source is handed out twice, the first Disable holds 1 and the second
		// holds 2. When the first wakes up, the counter reads 2, so it leaves the source on.
		int play = ++_plays[index];

		yield return new WaitForSeconds(time);
		
		if(_plays[index] == play) {
			source.gameObject.SetActive(false);
		}
		
	}

	private int _trackIndex;
	private AudioSource _audio;

	public IEnumerator PlayTrack() {

		while(true) {
			_audio.clip = _tracks[_trackIndex];
			_audio.Play();
			// Waits for the whole clip, then moves to the next track and wraps to the first after
			// the last.
			yield return new WaitForSeconds(_audio.clip.length);
			
			_trackIndex ++;
			
			if(_trackIndex >= _tracks.Length) {
				_trackIndex =0;
			}
		}
	}

	public void PlayTick() {
		if(!_sounds) {
			Debug.Log("NO SOUNDS");
			return;
		}
		
		AudioSource source = GetNext();

		source.clip = _tick;
		source.volume = 1;
		source.pitch = Random.Range(0.9f,1.1f);
		
		source.Play();
		
		StartCoroutine(Disable(source, _tick.length));
	}

}
