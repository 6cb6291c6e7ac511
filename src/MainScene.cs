/*
 * Central controller of the play scene, found through a lazy singleton. Start snapshots coins and
 * score, resets the time scale and redraws the HUD. It then starts a coroutine by decoded name,
 * activates the object for GameContex.curLevel and requests a banner ad. ChangeScore and
 * ChangeCoin update GameContex and the labels. The isStopClick flag is shared by pause and the
 * countdown. It blocks a second pause and freezes the timer. When time runs out, the run loses a
 * life, and on game over it resets GameContex before reloading.
 */
using UnityEngine;
using System.Collections;

public class MainScene : MonoBehaviour {

	public Transform cameraObj; 
	/// <summary>
	/// Items add this marker's local position to cameraObj's to find the left edge used for
	/// despawning.
	/// </summary>
	public Transform postLeftCamera;
	public Transform postRightCamera;

	public GameObject textCoinAdd_obj ;
	public GameObject spriteCoinAdd_obj;
	public UILabel textScore ;
	public UILabel textCoin;
	public UILabel TextMap;
	public UILabel textTime ;
	public int numTime;
	/// <summary>
	/// Set by pausing and by running out of time. While it is set the countdown stops and further
	/// pause requests do nothing.
	/// </summary>
	public bool isStopClick ;
	public GameObject bulletEnemy4;
	
	public LayerMask mask_HeadTrigger ;
	public LayerMask mask_DefaultMap ;
	public LayerMask layerEnemy;

	public GameObject popupPause;
	public GameObject popupWin ;
	public GameObject popupLose;

	public GameObject moveButton_Parent;
	public bool readyHead = true;
	public ETCButton btn_PlayerLeft;
	public ETCButton btn_PlayerRight;
	public ETCButton btn_PlayerJump;
	public ETCButton btn_PlayerDown;
	public ETCButton btn_PlayerShoot;

	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	public GameObject level6;
	public GameObject level7;
	public GameObject level8;
	public GameObject level9;
	public GameObject level10;
	public GameObject level11;

	/// <summary>
	/// Coin and score as they were at level start, captured in Start.
	/// </summary>
	public int numCoinStartLV ;
	public int numScoreStartLV ;

	public bool isPlayerLeft;
	public bool isPlayerRight;
	public bool isPlayerJump;
	public bool isPlayerShoot;

	public GameObject Ins_Obj_Parent;
	public GameObject effectWinObj;
	public GameObject effectAnItem;
	public GameObject s1Up;

	private static MainScene _instance;
	public static MainScene Instance 
	{
		get 
		{
			// The first access searches the scene and later ones reuse the cached reference. It
			// stays null if no MainScene exists.
			if (_instance == null)
			{
				_instance = FindObjectOfType<MainScene>();
			}
			return _instance;
		}
	}

	void Start () {
		
		// Snapshots are taken before the HUD refresh. ChangeScore(0) and ChangeCoin(0) only redraw
		// the labels.
		numCoinStartLV = GameContex.numCoin;
		numScoreStartLV = GameContex.numScore;

		
		// Pausing sets timeScale to 0, which persists across scene loads, so it is restored here.
		Time.timeScale = 1;
		ChangeScore (0);
		ChangeCoin (0);
		TextMap.text = EncryptManager.getInstance().decode("cm4=") + GameContex.curLevel;
		StartCoroutine (EncryptManager.getInstance().decode("ACsZNgkjFyoVPQ=="));

		SetLevel ();

		ShowAdmob.Instance.RequestShowBigBanner ();
	}

	/// <summary>
	/// Activates only the object that matches curLevel. A value outside 1 to 11 leaves every level
	/// inactive.
	/// </summary>
	void SetLevel () {
		if (GameContex.curLevel == 1) {
			level1.SetActive(true);
		} else if (GameContex.curLevel == 2) {
			level2.SetActive (true);
		}else if (GameContex.curLevel == 3) {
			level3.SetActive (true);
		} else if (GameContex.curLevel == 4) {
			level4.SetActive (true);
		} else if (GameContex.curLevel == 5) {
			level5.SetActive (true);
		} else if (GameContex.curLevel == 6) {
			level6.SetActive (true);
		} else if (GameContex.curLevel == 7) {
			level7.SetActive (true);
		} else if (GameContex.curLevel == 8) {
			level8.SetActive (true);
		} else if (GameContex.curLevel == 9) {
			level9.SetActive (true);
		} else if (GameContex.curLevel == 10) {
			level10.SetActive (true);
		} else if (GameContex.curLevel == 11) {
			level11.SetActive (true);
		}
	}

	void Update () {
		// GetKey stays true every frame the key is held. The isStopClick check stops this from
		// pausing again each frame.
		if (Input.GetKey (KeyCode.Escape)) {
			// As in ButtonPause, isStopClick blocks a second pause and stops the timer.
			if(!isStopClick){
				PriraDor.SoundManager.Pause ();
				popupPause.SetActive (true);
				moveButton_Parent.SetActive (false);
				isStopClick = true;
				Time.timeScale = 0;
			}
		}
	}

	/// <summary>
	/// posIns is set while the object has no parent. Assigning transform.parent keeps world
	/// position, so posIns ends up as a world position.
	/// </summary>
	public void InstanceTextScore (int numScoreAdd , Vector3 posIns) {

		GameObject coinAdd_obj = (GameObject) Instantiate (textCoinAdd_obj , Vector3.zero , Quaternion.identity);
		coinAdd_obj.GetComponent<tk2dTextMesh>().text = "" + numScoreAdd;

		Transform coinAdd_trans = coinAdd_obj.transform;
		coinAdd_trans.localPosition = posIns;

		coinAdd_trans.parent = this.Ins_Obj_Parent.transform;

		ChangeScore (numScoreAdd);
	}

	public void ChangeScore (int scoreAdd) {
		GameContex.numScore += scoreAdd;
		// A different decoded prefix is used for each digit count. For example, 250 takes the
		// under-1000 branch. Values of 100000 or more get no prefix, and negatives take the first
		// branch.
		if (GameContex.numScore < 10) {
			textScore.text = EncryptManager.getInstance().decode("c3NIaF4=") + GameContex.numScore;
		} else if (GameContex.numScore < 100){
			textScore.text = EncryptManager.getInstance().decode("c3NIaA==") + GameContex.numScore;
		} else if (GameContex.numScore < 1000){ 
			textScore.text = EncryptManager.getInstance().decode("c3NI") + GameContex.numScore;
		} else if (GameContex.numScore < 10000){ 
			textScore.text = EncryptManager.getInstance().decode("c3M=") + GameContex.numScore;
		} else if (GameContex.numScore < 100000){ 
			textScore.text = EncryptManager.getInstance().decode("cw==") + GameContex.numScore;
		} else {
			textScore.text = "" + GameContex.numScore;
		}
	}

	public void ChangeCoin (int coinAdd) {
		GameContex.numCoin += coinAdd;
		textCoin.text = "" + GameContex.numCoin;

		// Coin counts under 10 get one decoded prefix and all others get another.
		if (GameContex.numCoin < 10) {
			textCoin.text = EncryptManager.getInstance().decode("O2NI") + GameContex.numCoin;
		} else {
			textCoin.text = EncryptManager.getInstance().decode("O2M=") + GameContex.numCoin;
		}

		// Exactly 30 gives an extra life and resets coins to 0. An add that skips 30, such as 2
		// added to 29, does not match.
		if ( GameContex.numCoin == 30) {
			PriraDor.SoundManager.Sound1Up();
			GameObject oneUp_ins = (GameObject) Instantiate (s1Up , Vector3.zero , Quaternion.identity);
			Transform oneUp_ins_trans = oneUp_ins.transform;
			// The 1-up effect sits on the coin label and is destroyed after 1.2 seconds.
			oneUp_ins_trans.parent = this.textCoin.transform;
			oneUp_ins_trans.localPosition = Vector3.zero;
			StartCoroutine (Destroy_hOneUp (oneUp_ins));
			GameContex.numCoin = 0;
			GameContex.numLifes += 1;
			textCoin.text = EncryptManager.getInstance().decode("O2NI") + GameContex.numCoin;
		}
	}

	IEnumerator Destroy_hOneUp (GameObject obj) {
		yield return new WaitForSeconds (1.2f);
		Destroy (obj);
	}

	/// <summary>
	/// Counts down from 200 in scaled seconds. With timeScale 0 during pause WaitForSeconds does
	/// not elapse, and isStopClick also stops the count.
	/// </summary>
	IEnumerator ChangeTime () {
		numTime = 200;
		while (true) {
			yield return new WaitForSeconds (1.0f);
			if (!isStopClick) {
				numTime -=1;
			}
			textTime.text = "" + numTime ;
			// Under 10 the label turns red and grows to 1.56 scale. The scene reload at zero
			// brings back the scene's own label.
			if (numTime < 10) {
				textTime.color = Color.red;
				textTime.transform.localScale = new Vector3 (1.56f , 1.56f);
			}
			// Out of time: input stops, and a life and all power-ups are lost. If lives drop below
			// 0 the run resets after a banner ad. For example, timing out with 0 lives gives -1
			// and triggers the reset.
			if (numTime <= 0) {
				isStopClick = true;
				GameContex.numLifes --;
				GameContex.isSupperMario = false;
				GameContex.isShooting = false;
				GameContex.isShield = false;
				if (GameContex.numLifes < 0) {
					ShowAdmob.Instance.ShowBigBanner();

					GameContex.curLevel = 1;
					GameContex.numCoin = 0;
					GameContex.numScore = 0;
					GameContex.numLifes = 6;
					
				}
				// The same decoded scene loads in both cases; break then ends the countdown.
				Application.LoadLevel (EncryptManager.getInstance().decode("ESYZPBc="));
				break;
			}

		}
	}

	/// <summary>
	/// One effect appears at the center at once. The coroutine started here by decoded name adds
	/// more.
	/// </summary>
	public void StartEffectWin () {
		StartCoroutine (EncryptManager.getInstance().decode("AiccHQggJiAMDwco"));
		GameObject effectWin_ins = (GameObject) Instantiate (effectWinObj , Vector3.zero , Quaternion.identity);
		Transform effectWin_ins_trans = effectWin_ins.transform;
		effectWin_ins_trans.parent = this.transform;
		effectWin_ins_trans.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Adds 10 effects, one every 0.5 seconds. Random.Range with ints excludes the top value, so x
	/// falls in -3.0 to 2.9 and y in 1.2 to 2.7.
	/// </summary>
	IEnumerator AddEffectWin () {


		int numeffect = 0;
		while (true) {
			yield return new WaitForSeconds (0.5f);
			numeffect +=1;
			GameObject effectWin_ins = (GameObject) Instantiate (effectWinObj , Vector3.zero , Quaternion.identity);
			Transform effectWin_ins_trans = effectWin_ins.transform;
			effectWin_ins_trans.parent = this.transform;
			effectWin_ins_trans.localPosition = new Vector3 (UnityEngine.Random.Range(  -30 , 30 ) / 10f , UnityEngine.Random.Range(  12 , 28) / 10f , 0);
			if ( numeffect >= 10 ) {
				break;
			}
		}
	}


}
