/*
 * Sets up Android in-app billing, restores a premium flag saved in player prefs, and refreshes the
 * ad and GUI managers when billing support is reported or a purchase succeeds.
 */
using UnityEngine;

public class StoreManager : MonoSingleton<StoreManager>
{
	bool _savedPremium;

	public bool IsPremium
	{
		get;
		private set;
	}
	public bool CanPurchase
	{
		get;
		private set;
	}

	public void Initialize()
	{
		Debug.Log("IN APP INITIALIZE");
		IABAndroid.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		_savedPremium = PlayerPrefs.GetInt("premium", 0) > 0;
		IABAndroidManager.billingSupportedEvent += BillingSupportedEvent;
		IABAndroidManager.purchaseSucceededEvent += PurchaseSucceededEvent;
	}

	void BillingSupportedEvent(bool isSupported)
	{
		CanPurchase = isSupported;

		Debug.Log("BILLING IS AVAILABLE " + isSupported);
		if (isSupported)
			IABAndroid.restoreTransactions();
		// Keeps premium true once set, merging in the locally saved flag even when billing is
		// unsupported.
		IsPremium = IsPremium || _savedPremium;
		Debug.Log("SAVED PREMIUM " + IsPremium);
		MonoSingleton<AddManager>.Instance.Initialize();
		MonoSingleton<GUIManager>.Instance.UpdatePurchase();

	}

	void PurchaseSucceededEvent(string productId)
	{
		Debug.Log("android purchaseSucceededEvent: " + productId);
		if (productId == "bluesbowling_premium")
			IsPremium = true;
		else
			IsPremium = false;

		// Persisted so the next Initialize reads it back as _savedPremium.
		PlayerPrefs.SetInt("premium", IsPremium ? 1 : 0);

		Debug.Log("IS PREMIUM: " + IsPremium);
		MonoSingleton<AddManager>.Instance.Reset();
		MonoSingleton<GUIManager>.Instance.UpdatePurchase();
	}

}
