/*
 * Level intro screen that fills its labels from GameContex, may show an interstitial once, and
 * either starts the level or goes back. Both Escape and ButtonBack load the same decoded scene
 * name.
 */
using UnityEngine;
public class ReadyScene : MonoBehaviour {

	public UILabel numLifeCenter;
    public UILabel numLevelCenter;
    public UILabel numLevelTop;
    public UILabel numScoreTop;
    public UILabel numCoinTop;

    private static ReadyScene _instance;
    /// <summary>
    /// Found by searching the scene on first access; it stays null if no ReadyScene exists.
    /// </summary>
    public static ReadyScene Instance { get { if (_instance == null) { _instance = GameObject.FindObjectOfType<ReadyScene>(); } return _instance; } }
	// Use this for initialization
	void Start () {
        numLifeCenter.text = EncryptManager.getInstance().decode("O2M=") + GameContex.numLifes;
        numLevelCenter.text = EncryptManager.getInstance().decode("cm4=") + GameContex.curLevel;
        numLevelTop.text = EncryptManager.getInstance().decode("cm4=") + GameContex.curLevel;
        ChangeCoin();
        SetScore(GameContex.numScore);
        
        
        if (GameContex.admobShowReadyScene == true)
        {
            ShowAdmob.Instance.ShowBigBanner();
            // Cleared right after showing, so the ad appears only once each time the flag is set.
            GameContex.admobShowReadyScene = false;
        }

    }

	void Update () {
	    // GetKey is true on every frame the key is held, so the load may be requested on several
	    // frames before the scene changes.
	    if(Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(EncryptManager.getInstance().decode("CywVPQ=="));
        }
	}

	public void ButtonPlay()
	{
        PriraDor.SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("DiIRNg=="));


	}

    public void ButtonBack()
    {
        PriraDor.SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("CywVPQ=="));
    }
    
    public void SetScore(int Score)
    {
        // One of five decoded prefixes is chosen by digit count, with a shorter prefix for larger
        // scores; for example 42 takes the under-100 branch. Negative scores fall into the first
        // branch, and scores of 100000 or more get no prefix.
        if(Score < 10)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("c3NIaF4=") + Score;
        }
        else if(Score < 100)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("c3NIaA==") + Score;
        }
        else if (Score < 1000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("c3NI") + Score;
        }
        else if(Score < 10000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("c3M=") + Score;
        }

        else if   (Score < 100000)
        {
            numScoreTop.text = EncryptManager.getInstance().decode("cw==") + Score;
        }
        else 
        {
            numScoreTop.text = "" + Score;
        }
    }

    public void ChangeCoin()
    {
        // Coins under 10 get a longer decoded prefix than coins of 10 or more; for example 7 takes
        // the first branch and 12 the second.
        if(GameContex.numCoin < 10)
        {
            numCoinTop.text = EncryptManager.getInstance().decode("O2NI") + GameContex.numCoin;
        }
        else
        {
            numCoinTop.text = EncryptManager.getInstance().decode("O2M=") + GameContex.numCoin;
        }
    }
}
