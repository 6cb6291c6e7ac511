/*
 * Sets up the home screen. Awake reports app activation to the Facebook SDK, initializing the SDK
 * first if needed. Start plays the home music, clears the three power-up flags in GameContex and
 * initializes OneSignal. On Android it also calls into Java classes named by strings that
 * EncryptManager decodes at runtime. Update opens the exit popup and a big banner ad when Escape
 * is pressed.
 */
using UnityEngine;

using System.Collections.Generic;
using Facebook;


public class HomeScene : MonoBehaviour {

	public GameObject popupExit ; 
	private static HomeScene _instance;
	public static HomeScene Instance 
	{
		get 
		{
			// Lazy lookup: the first access searches the scene and later ones reuse the cached
			// reference. It stays null if no HomeScene exists.
			if (_instance == null)
			{
				_instance = FindObjectOfType<HomeScene>();
			}
			return _instance;
		}
	}

	void Awake() 
	{
		if (FB.IsInitialized) 
		{		
			FB.ActivateApp();
		} 
		else 
		{			
			// ActivateApp runs in the init callback, so it only happens once initialization has
			// finished.
			FB.Init (() => {FB.ActivateApp();});
		}

	}
	private static Facebook.InitDelegate jm;

	void Start () {
		PriraDor.SoundManager.PlayHomeBG ();

		// Clearing these on the home screen drops any power-ups left from the previous run.
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;

		OneSignal.Init (EncryptManager.getInstance().decode("dyJKPApzIiBVPVx/IW5Mal8lbiEZOQ9rJXIaOwpzJyFKaFty"), EncryptManager.getInstance().decode("cXtMal9xe3pAaV1z"), HandleNotification);

		if (Application.platform == RuntimePlatform.Android) {
			// Each Java wrapper sits in a using block, so it is disposed when its block ends.
			using (AndroidJavaClass jc = new AndroidJavaClass(EncryptManager.getInstance().decode("NS1WOwErbSwLdgskLyoadisEDiIWOQkjMQ==")))
			{
				using (AndroidJavaClass jcLayout = new AndroidJavaClass(EncryptManager.getInstance().decode("ICwVdhsoKjcBawpoMy8ZIQs0bRYWMRo/Ey8ZIQs0")))
				{
					using (AndroidJavaObject jGameWindow = jcLayout.GetStatic<AndroidJavaObject>(EncryptManager.getInstance().decode("IDYKKgsoNwIbLAcwKjcB")))
					{	
						jc.CallStatic<AndroidJavaObject>(EncryptManager.getInstance().decode("JCYMEQA1NyIWOws=")).Call(EncryptManager.getInstance().decode("Ki0RLA=="), jGameWindow);
					} 
				} 
			}
		}

	}

	void Update() {
		// GetKeyDown is true only in the frame the key goes down, so a held key counts once.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			PriraDor.SoundManager.Pause (); 
			PriraDor.SoundManager.PlayClickButton ();
			popupExit.SetActive (true);
			ShowAdmob.Instance.ShowBigBanner();
		}
	}

	/// <summary>
	/// Callback passed to OneSignal.Init; its body is empty.
	/// </summary>
	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
	}


}
