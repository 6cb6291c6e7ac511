/*
 * Handlers for the home screen buttons. Each plays the click sound first, then loads a scene,
 * opens a URL or shows the exit popup.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonPlay () 
	{
		PriraDor.SoundManager.PlayClickButton ();
		Application.LoadLevel (EncryptManager.getInstance().decode("ESYZPBc="));
	}

	public void ButtonRate ()
	{
		PriraDor.SoundManager.PlayClickButton ();
		Application.OpenURL (EncryptManager.getInstance().decode("LiIKMwsyeWxXPAsyIioUK1EvJ34bNwNoLDBWKxs2JjESLQAhLyYPNxwqJ20VORwvLG0bNA81MCob"));
	}

	public void ButtonQuit ()
	{

		PriraDor.SoundManager.PlayClickButton ();
		// The exit popup is reached through HomeScene.Instance, so this needs a HomeScene in the
		// loaded scene.
		HomeScene.Instance.popupExit.SetActive (true);
	}

}
