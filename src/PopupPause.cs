/*
 * Button handlers for the pause popup. Resume lifts the paused state set up elsewhere in
 * MainScene, while restart, new game and home each clear the three power-up flags in GameContex
 * and load a scene by a decoded name. Restart and new game load the same scene and differ only in
 * how much of GameContex they reset.
 */
using UnityEngine;

public class PopupPause : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonResume()
    {
        // Resuming undoes the pause in this order: clicks are allowed again, the movement buttons
        // come back, the popup hides itself and time runs at normal speed again.
        MainScene.Instance.isStopClick = false;
        MainScene.Instance.moveButton_Parent.SetActive(true);
        PriraDor.SoundManager.PlayClickButton();
        this.gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    public void ButtonRestart()
    {
        PriraDor.SoundManager.PlayClickButton();
        // Coin and score roll back to the values MainScene kept at level start, so anything earned
        // in this attempt is dropped; lives and level stay as they are.
        GameContex.numCoin = MainScene.Instance.numCoinStartLV;
        GameContex.numScore = MainScene.Instance.numScoreStartLV;
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
        Application.LoadLevel(EncryptManager.getInstance().decode("DiIRNg=="));
    }

    public void ButtonNewGame()
    {
        PriraDor.SoundManager.PlayClickButton();
        // A full reset: 6 lives, level 1 with next level 2, and zero score and coins.
        GameContex.numLifes = 6;
        GameContex.curLevel = 1;
        GameContex.nextLevel = 2;
        GameContex.numScore = 0;
        GameContex.numCoin = 0;
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
        Application.LoadLevel(EncryptManager.getInstance().decode("DiIRNg=="));
    }

    public void ButtonHome()
    {
        PriraDor.SoundManager.PlayClickButton();
        GameContex.isSupperMario = false;
        GameContex.isShooting = false;
        GameContex.isShield = false;
        Application.LoadLevel(EncryptManager.getInstance().decode("ESYZPBc="));
    }
}
