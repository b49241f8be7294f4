/*
 * Shows AdMob banner and interstitial ads on Android, but only for users who are not premium.
 * Initialize hooks the receive and fail events, which set _recieved, starts the plugin, requests
 * an interstitial and tries a banner at once. Update then calls ShowAdds again each time the timer
 * passes AddTime while no ad has been received. ShowFullScreen shows an interstitial when one is
 * loaded, and Reset removes the banner after the user becomes premium.
 */
using UnityEngine;

public class AddManager : MonoSingleton<AddManager> {

	private const float AddTime = 30;
	
	private bool _recieved;
	private float _timer;

	public bool Recieved {
		get {
			return _recieved;
		}
	}

	private bool _isShowing;

	// Use this for initialization
	public  void Initialize () {
	
		if(StoreManager.Instance.IsPremium) {
			return;
		}
		
		Debug.Log("ADV MANAGER INIT");

		AdMobAndroidManager.receivedAdEvent += () => {
			_recieved = true;
		};
		
		AdMobAndroidManager.failedToReceiveAdEvent += (string error) => {
			Debug.Log("failedToReceiveAdEvent: " + error);
			_recieved = false;
		};

		AdMobAndroid.init("YOUR_ADMOB_BANNER_UNIT_ID");
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");

		_recieved = false;
		// Starting the timer at AddTime means the first Update already passes the limit and
		// retries the banner, unless an ad has arrived by then.
		_timer = AddTime;

		ShowAdds();

	}


	void ShowAdds() {
		
		if(StoreManager.Instance.IsPremium) {
			return;
		}
		
		if(_recieved) {
			return;
		}
		
		
		Debug.Log("SHOW ADDS");
		
		if(DeviceManager.Tablet) {
			AdMobAndroid.createBanner(AdMobAndroidAd.IABBanner_728x90, AdMobAdPlacement.TopCenter);
		} else {
			AdMobAndroid.createBanner(AdMobAndroidAd.Banner, AdMobAdPlacement.TopCenter);
		}
		
		_isShowing = true;
	
	}

	public void ShowFullScreen() {
		
		if(StoreManager.Instance.IsPremium) {
			return;
		}
		
		if(AdMobAndroid.isInterstitalReady()) {
			AdMobAndroid.displayInterstital();
			// The next interstitial is requested right after showing one so that a later call can
			// find it ready.
			AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		}
		
	}

	public void Reset() {
		
		if(StoreManager.Instance.IsPremium) {
			// Reset only acts for premium users; for everyone else the banner stays up.
			if(_isShowing) {
				AdMobAndroid.destroyBanner();
				_isShowing = false;
			}
		}
		
	}

	protected void Update() {
	
		
		if(!_recieved) {
			_timer += Time.deltaTime;
			if(_timer > AddTime) {
				ShowAdds();
				_timer = 0;
			}
		}
		
	}

}
