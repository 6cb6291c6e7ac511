/*
 * Gameplay buttons. Reset loads a scene by decoded name. Pause opens the pause popup, hides
 * movement buttons and freezes time.
 */
using UnityEngine;

public class MainButton : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	

	public void Btn_Reset (tk2dButton button_) 
	{
		PriraDor.SoundManager.PlayClickButton ();
		Application.LoadLevel (EncryptManager.getInstance().decode("DiIRNg=="));
	}
	
	public void ButtonPause ()
	{
		// Sound pauses even when isStopClick is already set.
		PriraDor.SoundManager.Pause ();
		if (!MainScene.Instance.isStopClick) {
			MainScene.Instance.popupPause.SetActive (true);
			MainScene.Instance.moveButton_Parent.SetActive (false);
			MainScene.Instance.isStopClick = true;
			Time.timeScale = 0;
		}
	}



}
