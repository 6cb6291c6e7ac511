/*
 * Win popup: when it starts it clears the shield flag, plays the win sound and blocks clicks in
 * MainScene. At level 11 the next button is swapped for the max-level label. Its buttons advance
 * to the next level, replay the level, or go home.
 */
using UnityEngine;

public class PopupWin : MonoBehaviour {

    public GameObject btn_Next;
    public GameObject lLevelMax;
    public GameObject effectWin;
	// Use this for initialization
	void Start () {
        if (GameContex.curLevel == 11)
        {
            btn_Next.SetActive(false);
            lLevelMax.SetActive(true);
        }
        
        GameContex.isShield = false;
		PriraDor.SoundManager.KeoCo ();
        MainScene.Instance.isStopClick = true;
	}

    // Update is called once per frame
    void Update()
    {

    }

    public void ButtonNext()
    {
		PriraDor.SoundManager.PlayClickButton ();
		// curLevel moves forward before loading, and the odd test below uses this new value.
		GameContex.curLevel = GameContex.nextLevel;
        Application.LoadLevel(EncryptManager.getInstance().decode("DiIRNg=="));
        // The interstitial is shown only when the level being entered is odd, for example 3 or
        // 5.
        if (GameContex.curLevel % 2 == 1)
        {
            ShowAdmob.Instance.ShowBigBanner();
        }
    }

    public void ButtonRestart()
    {
		PriraDor.SoundManager.PlayClickButton ();
		// Replays the level as it is now: unlike PopupPause.ButtonRestart, coins, score and
		// power-up flags are left untouched.
		Application.LoadLevel(EncryptManager.getInstance().decode("DiIRNg=="));
	}

	public void ButtonHome()
	{
		PriraDor.SoundManager.PlayClickButton ();
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel(EncryptManager.getInstance().decode("ESYZPBc="));
	}
}
